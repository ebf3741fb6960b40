using System;
using System.IO;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class AdminTests
    {
        [Fact]
        public void Maintenance_switch_on_and_off_persists()
        {
            Browser b = new Browser().SignIn("admin", "admin-pass");
            b.Click("chkMaint", b.Name("chkMaint"), "on").Get("adminmenu.aspx");
            Assert.Matches("type=\"checkbox\"[^>]*chkMaint\"[^>]*checked", b.Html);
            b.Click("chkMaint", b.Name("chkMaint"), null).Get("adminmenu.aspx");
            Assert.DoesNotMatch("type=\"checkbox\"[^>]*chkMaint\"[^>]*checked", b.Html);
            Assert.Contains("Maintenance mode: turned off maintenance mode", Browser.Sql("SELECT message FROM log WHERE message LIKE 'Maintenance%' ORDER BY ID DESC LIMIT 1"));
        }

        [Fact]
        public void Filter_choice_reloads_the_menu()
        {
            Browser b = new Browser().SignIn("admin", "admin-pass");
            b.Click("ddlSdefs", b.Name("ddlSdefs"), "2");
            Assert.EndsWith("/adminmenu.aspx", b.Url.AbsolutePath);
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(b.Html, "Backup host \\(ID# 2\\)"));
        }

        [Fact]
        public void Incomplete_move_shows_its_message()
        {
            Browser b = new Browser().SignIn("admin", "admin-pass").Get("adminmove.aspx").Click("btnInstall");
            Assert.Contains("Configuration options are incomplete, try again.", b.Html);
        }

        [Fact]
        public void Complete_move_puts_the_server_on_the_new_definition_and_config()
        {
            string folder = Path.Combine(Programs.Root, "GartaTec/src/App_Data/servers/1");
            File.Delete(Path.Combine(folder, "mods.cfg"));
            Browser b = new Browser().SignIn("admin", "admin-pass").Get("adminmove.aspx");
            b.Click("ddlServer", b.Name("ddlServer"), "1");
            Assert.Contains("Backup host (ID# 2)", b.Html);
            b.Click("ddlNewSDef", b.Name("ddlNewSDef"), "2");
            Assert.Contains("Modded (ID# 2)", b.Html);
            b.Click("btnInstall", b.Name("ddlCfg"), "2");
            Assert.Contains("Installation has been launched.", b.Html);
            string status = string.Empty;
            for (int i = 0; i < 50 && status != "2<BR>"; i++) { Thread.Sleep(200); status = Browser.Sql("SELECT status FROM queue WHERE serverid=1 AND job=1 ORDER BY ID DESC LIMIT 1"); }
            Assert.Equal("2<BR>", status);
            Assert.Equal("2<BR>2<BR>", Browser.Sql("SELECT sdef, cfg FROM servers WHERE ID=1"));
            Assert.True(File.Exists(Path.Combine(folder, "mods.cfg")));
        }

        [Fact]
        public void Failed_launch_shows_in_the_error_style()
        {
            Browser b = new Browser().SignIn("admin", "admin-pass").Get("adminmove.aspx");
            b.Click("ddlServer", b.Name("ddlServer"), "2").Click("ddlNewSDef", b.Name("ddlNewSDef"), "2");
            Browser.Sql("UPDATE servers SET ID=99 WHERE ID=2");
            try { b.Click("btnInstall", b.Name("ddlCfg"), "2"); }
            finally { Browser.Sql("UPDATE servers SET ID=2 WHERE ID=99"); }
            Assert.Contains("class=\"ErrorContainer\">Failed to launch installer.", b.Html);
        }

        [Fact]
        public void Adminsql_shows_rows_errors_and_refuses_without_sql_rights()
        {
            Assert.Equal("admin<BR>player<BR>", Browser.Sql("SELECT username FROM users WHERE user_id <= 2 ORDER BY user_id"));
            Assert.Contains("doesn&#39;t exist", Browser.Sql("SELECT * FROM nosuchtable"));
            Browser.CreateUser("auditor", "auditor-pass", "Yes", "0");
            Browser auditor = new Browser().SignIn("auditor", "auditor-pass").Get("adminsql.aspx");
            auditor.Click("Button1", auditor.Name("TextBox1"), "SELECT 1");
            Assert.Contains("You have not been authorized to use this tool.", auditor.Html);
        }
    }
}
