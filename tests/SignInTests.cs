using Xunit;

namespace Tests
{
    public class SignInTests
    {
        [Fact]
        public void Right_password_signs_in_and_goes_to_the_menu()
        {
            Browser admin = new Browser().SignIn("admin", "admin-pass");
            Assert.EndsWith("/adminmenu.aspx", admin.Url.AbsolutePath);
            Browser player = new Browser().SignIn("player", "player-pass");
            Assert.EndsWith("/usermenu.aspx", player.Url.AbsolutePath);
            Assert.Contains("My panel", player.Html);
            Assert.Contains("&copy;", player.Html);
            Assert.Contains("/StyleSheets/panel.css", player.Html);
        }

        [Fact]
        public void Wrong_password_shows_a_message_and_sets_nothing()
        {
            Browser b = new Browser().SignIn("player", "wrong");
            Assert.Contains("Wrong user name, password or two-factor code.", b.Html);
            b.Get("usermenu.aspx");
            Assert.EndsWith("/Default.aspx", b.Url.AbsolutePath);
        }

        [Fact]
        public void Menus_without_sign_in_end_on_the_sign_in_page()
        {
            Browser b = new Browser();
            Assert.Contains("txtPassword", b.Get("usermenu.aspx").Html);
            Assert.Contains("txtPassword", b.Get("adminmenu.aspx").Html);
            Assert.Contains("txtPassword", b.Get("login/").Html);
        }

        [Fact]
        public void Non_admin_sent_to_login_folder_can_sign_out_and_in_there()
        {
            Browser b = new Browser().SignIn("player", "player-pass").Get("adminmenu.aspx");
            Assert.EndsWith("/login/", b.Url.AbsolutePath);
            b.Click("btnLogout");
            Assert.Contains("txtPassword", b.Html);
            b.Get("login/").Click("btnLogin", b.Name("txtUser"), "player", b.Name("txtPassword"), "player-pass");
            Assert.EndsWith("/usermenu.aspx", b.Url.AbsolutePath);
        }

        [Fact]
        public void Non_admin_at_adminsql_gets_the_sign_in_page()
        {
            Browser b = new Browser().SignIn("player", "player-pass").Get("adminsql.aspx");
            Assert.Equal(200, b.Status);
            Assert.Contains("txtPassword", b.Click("btnLogout").Get("usermenu.aspx").Html);
        }

        [Fact]
        public void Nav_bar_shows_admin_entries_only_to_the_admin()
        {
            Browser admin = new Browser().SignIn("admin", "admin-pass").Get("usermenu.aspx");
            Assert.Contains("href=\"/adminsql.aspx\"", admin.Html);
            Assert.Contains("href=\"/tfa.aspx\"", admin.Html);
            Browser player = new Browser().SignIn("player", "player-pass");
            Assert.DoesNotContain("href=\"/adminsql.aspx\"", player.Html);
            Assert.Contains("href=\"/tfa.aspx\"", player.Html);
        }

        [Fact]
        public void Sign_out_ends_the_session()
        {
            Browser b = new Browser().SignIn("player", "player-pass").Get("Default.aspx?logout=1");
            Assert.Contains("txtPassword", b.Get("usermenu.aspx").Html);
        }
    }
}
