using System.Threading;
using Xunit;

namespace Tests
{
    /// <summary>peldelor against the panel's api.ashx, with fakeserver as the watched process.</summary>
    public class PeldelorTests
    {
        [Fact]
        public void Watches_a_recorded_fakeserver_until_it_ends()
        {
            using (var server = Programs.Start("fakeserver", "fakeserver.exe"))
            {
                server.StandardOutput.ReadLine();
                Browser admin = new Browser().SignIn("admin", "admin-pass").Get("adminsql.aspx");
                admin.Click("Button1", admin.Name("TextBox1"), "UPDATE servers SET pid=" + server.Id + " WHERE ID=2");
                Assert.Contains("Query executed but no records were returned.", admin.Html);

                using (var watcher = Programs.Start("peldelor", "peldelor.exe", Browser.BaseUrl, "admin", "admin-pass", "2"))
                {
                    Assert.Equal("Server is still running", watcher.StandardOutput.ReadLine());
                    server.Kill();
                    server.WaitForExit();
                    string rest = watcher.StandardOutput.ReadToEnd();
                    Assert.True(watcher.WaitForExit(30000));
                    Assert.Contains("Server has stopped.", rest);
                    Assert.EndsWith("false", rest.Trim());
                    Assert.Equal(0, watcher.ExitCode);
                }
            }
        }

        [Fact]
        public void Wrong_password_exits_2()
        {
            string output;
            Assert.Equal(2, Programs.Run("peldelor", "peldelor.exe", out output, Browser.BaseUrl, "admin", "wrong", "2"));
            Assert.Contains("ERROR:  bad user name or password", output);
        }

        [Fact]
        public void Url_where_nothing_listens_exits_2()
        {
            string output;
            Assert.Equal(2, Programs.Run("peldelor", "peldelor.exe", out output, "http://127.0.0.1:9/", "admin", "admin-pass", "2"));
            Assert.Contains("Panel returned an error or no response.", output);
        }
    }
}
