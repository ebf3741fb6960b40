using System.Threading;
using Xunit;

namespace Tests
{
    public class ProgramTests
    {
        [Fact]
        public void Fakeserver_prints_its_banner_and_runs_until_ended()
        {
            using (var p = Programs.Start("fakeserver", "fakeserver.exe"))
            {
                Assert.Equal("Fake server....press any key to exit", p.StandardOutput.ReadLine());
                p.StandardInput.WriteLine("x");
                Thread.Sleep(1500);
                Assert.False(p.HasExited);
                p.Kill();
                p.WaitForExit();
            }
        }

        [Fact]
        public void Peldelor_with_too_few_arguments_prints_usage_and_exits_1()
        {
            string output;
            Assert.Equal(1, Programs.Run("peldelor", "peldelor.exe", out output, "http://127.0.0.1:1/", "admin", "admin-pass"));
            Assert.Contains("Missing arguments.", output);
            Assert.Contains("URL, username, password, id command are required", output);
        }
    }
}
