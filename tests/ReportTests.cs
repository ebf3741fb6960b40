using System.Diagnostics;
using Xunit;

namespace Tests
{
    /// <summary>adminreport.aspx: the list's item N runs report N (item 0 shows nothing).</summary>
    public class ReportTests
    {
        private static string Report(string item)
        {
            Browser b = new Browser().SignIn("admin", "admin-pass").Get("adminreport.aspx");
            return b.Click("ddlReport", b.Name("ddlReport"), item).Html;
        }

        [Fact]
        public void Services_list_shows_every_server()
        {
            string html = Report("All Services Info");
            Assert.Contains("View All Game Services", html);
            Assert.Contains("1 : Alpha on 25565</h4></div><div class=\"card-body\"><br />Alpha on %porta%<br />Survival<br />online<br />2<br />127.0.0.1", html);
            Assert.Contains("2 : Beta</h4>", html);
        }

        [Fact]
        public void Running_services_shows_a_recorded_live_process_only()
        {
            Browser.Sql("UPDATE servers SET pid=0");
            Assert.DoesNotContain("card-title", Report("Unassigned Services"));
            using (var server = Programs.Start("fakeserver", "fakeserver.exe"))
            {
                server.StandardOutput.ReadLine();
                Browser.Sql("UPDATE servers SET pid=" + server.Id + " WHERE ID=2");
                string html = Report("Unassigned Services");
                Assert.Contains("Running Services Info", html);
                Assert.Contains("2 : Beta</h4>", html);
                Assert.Contains("<br />" + server.Id + "<br />", html);
                Assert.Contains(" MB<br />", html);
                Assert.DoesNotContain("1 : Alpha", html);
                server.Kill();
                server.WaitForExit();
            }
            Assert.DoesNotContain("2 : Beta", Report("Unassigned Services"));
        }

        [Fact]
        public void Services_info_shows_a_running_server_and_the_children_of_its_process_id()
        {
            using (var server = Programs.Start("fakeserver", "fakeserver.exe"))
            {
                server.StandardOutput.ReadLine();
                Browser.Sql("UPDATE servers SET pid=" + server.Id + ", mapaths='" + Process.GetCurrentProcess().Id + "' WHERE ID=1");
                try
                {
                    string html = Report("Check All Shutdown Services");
                    Assert.Contains("All Services Info", html);
                    Assert.Contains("1 : alpha</h4>", html);
                    Assert.Matches("<div class='col-lg-4'>[^<]*\\b" + server.Id + " ", html);
                }
                finally
                {
                    server.Kill();
                    Browser.Sql("UPDATE servers SET pid=0, mapaths='0' WHERE ID=1");
                }
            }
        }

        [Fact]
        public void Channel_and_player_bits_show_the_server_options()
        {
            string html = Report("Service Channel And Player Count");
            string on = "<span class=\"badge badge-success\">1</span> ", off = "<span class=\"badge badge-secondary\">0</span> ";
            Assert.Contains("Alpha on %porta%" + on + off + on + off + off, html);
            Assert.Contains("Beta" + off + off, html);
        }

        [Fact]
        public void Queue_reports_show_jobs_and_failures()
        {
            string queue = Report("Top 10 Search");
            Assert.Contains("<br />install<br />", queue);
            Assert.Contains("text-success\">&#9679;</span> done<br />installed", queue);
            Assert.Contains("text-danger\">&#9679;</span> failed<br />copy failed<br />no such folder", queue);
            Assert.Contains("alpha<br />4<br />", Report("All Services"));
        }

        [Fact]
        public void Failed_queue_report_leaves_out_queued_jobs()
        {
            Browser.Sql("INSERT INTO queue (time, serverid, userid, job, arg1, arg2, status, result) VALUES (1700000200, 1, '2', 4, '', '', 0, 'waiting to start')");
            Assert.Contains("waiting to start", Report("Top 10 Search"));
            string failed = Report("All Services (Browser)");
            Assert.DoesNotContain("waiting to start", failed);
            Assert.Contains("copy failed", failed);
        }

        [Fact]
        public void Global_packages_report_lists_the_packages()
        {
            Assert.Contains("1<br />jdk<br />Java runtime<br />17.0.2", Report("Loaded Global Packages"));
        }
    }
}
