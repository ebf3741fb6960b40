using System.Text.RegularExpressions;
using OtpNet;
using Xunit;

namespace Tests
{
    public class TfaTests
    {
        private static string Enable(Browser b)
        {
            b.Get("tfa.aspx").Click("btnEnable");
            Assert.Contains("data:image/png;base64,", b.Html);
            return Regex.Match(b.Html, "id=\"ctl00_ContentPlaceHolder1_divSecret\">([A-Z2-7]+)<").Groups[1].Value;
        }

        [Fact]
        public void Enabling_with_the_right_code_makes_sign_in_need_a_code_until_disabled()
        {
            Browser.CreateUser("tfauser", "tfa-pass", "No", "0");
            Browser b = new Browser().SignIn("tfauser", "tfa-pass");
            string secret = Enable(b);
            b.Click("Button1", b.Name("txtCode"), new Totp(Base32Encoding.ToBytes(secret)).ComputeTotp());
            Assert.Equal(secret + "<BR>", Browser.Sql("SELECT `2facode` FROM users WHERE username='tfauser'"));

            Assert.Contains("Wrong user name, password or two-factor code.", new Browser().SignIn("tfauser", "tfa-pass").Html);
            Assert.Contains("Wrong user name, password or two-factor code.", new Browser().SignIn("tfauser", "tfa-pass", "000000").Html);
            Browser again = new Browser().SignIn("tfauser", "tfa-pass", new Totp(Base32Encoding.ToBytes(secret)).ComputeTotp());
            Assert.EndsWith("/usermenu.aspx", again.Url.AbsolutePath);

            again.Get("tfa.aspx").Click("btnDisable");
            Assert.Contains("Two factor authentication has been disabled on your account.", again.Html);
            Assert.Equal("<BR>", Browser.Sql("SELECT `2facode` FROM users WHERE username='tfauser'"));
            Assert.EndsWith("/usermenu.aspx", new Browser().SignIn("tfauser", "tfa-pass").Url.AbsolutePath);
        }

        [Fact]
        public void Wrong_code_shows_the_message_and_stores_nothing()
        {
            Browser.CreateUser("tfawrong", "tfa-pass", "No", "0");
            Browser b = new Browser().SignIn("tfawrong", "tfa-pass");
            Enable(b);
            b.Click("Button1", b.Name("txtCode"), "123456");
            Assert.Contains("The code you entered is invalid", b.Html);
            Assert.Equal("<BR>", Browser.Sql("SELECT `2facode` FROM users WHERE username='tfawrong'"));
        }
    }
}
