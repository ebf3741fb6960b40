using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    public class TicketTests
    {
        private const string MailFolder = "/tmp/gartatec/mail";

        [Fact]
        public void Empty_subject_asks_for_valid_input()
        {
            Browser b = new Browser().SignIn("player", "player-pass").Get("newticket.aspx");
            b.Click("btnSubmit", b.Name("txtMsg"), "Help");
            Assert.Contains("Please enter a subject and a message.", b.Html);
        }

        [Fact]
        public void Ticket_is_opened_listed_shown_and_deleted()
        {
            int mails = Directory.GetFiles(MailFolder).Length;
            Browser player = new Browser().SignIn("player", "player-pass").Get("newticket.aspx");
            Assert.Contains("Alpha on 25565 (1)", player.Html);
            player.Click("btnSubmit", player.Name("txtSubject"), "Lag on Alpha?", player.Name("txtMsg"), "It lags since noon.");
            Assert.Contains("Signed in as player", player.Html);
            Assert.Equal(mails + 1, Directory.GetFiles(MailFolder).Length);

            Browser admin = new Browser().SignIn("admin", "admin-pass").Get("ticketadmin.aspx");
            Assert.Contains("You are in admin mode", admin.Html);
            Match row = Regex.Match(admin.Html, "#(\\d+)</td>\\s*<td><a id=\"([^\"]*)\"[^>]*>Lag on Alpha\\?</a>");
            Assert.True(row.Success, admin.Html);
            admin.Post("__EVENTTARGET", row.Groups[2].Value.Replace('_', '$'));
            Assert.Contains("It lags since noon.", admin.Html);
            Assert.Contains("player@localhost", admin.Html);
            string mail = File.ReadAllText(new DirectoryInfo(MailFolder).GetFiles().OrderBy(f => f.LastWriteTimeUtc).Last().FullName);
            Assert.Contains("To: support@localhost", mail);
            Assert.Contains("Subject: New support ticket #" + row.Groups[1].Value + ")", mail);

            string ticketFolder = Path.Combine(Programs.Root, "GartaTec/src/App_Data/ticket");
            admin.Click("btnDel");
            Assert.DoesNotContain("Lag on Alpha?", admin.Html);
            string file = Path.Combine(ticketFolder, row.Groups[1].Value + " - Lag on Alpha_.html");
            Assert.True(File.Exists(file));
            Assert.Contains("It lags since noon.", File.ReadAllText(file));
        }

        [Fact]
        public void Contact_page_shows_the_address_and_the_info_with_line_breaks()
        {
            Browser b = new Browser().SignIn("player", "player-pass").Get("contactinfo-new.aspx");
            Assert.Contains("href=\"mailto:support@localhost\"", b.Html);
            Assert.Contains("Support answers within a day.<br>Urgent: open a ticket.", b.Html);
        }

        [Fact]
        public void Texture_list_lists_the_files()
        {
            Browser b = new Browser().SignIn("admin", "admin-pass").Get("ticketlist.aspx");
            Assert.Contains("<a href=\"textures/grass.png\">grass.png</a><br />", b.Html);
            Assert.Contains("<a href=\"textures/stone.png\">stone.png</a><br />", b.Html);
        }
    }
}
