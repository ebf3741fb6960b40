using System;
using System.Diagnostics;
using System.IO;

namespace Tests
{
    /// <summary>Runs the built programs the way a user does: mono bin/NAME.exe.</summary>
    public static class Programs
    {
        public static readonly string Root = FindRoot();

        private static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "panel.sh"))) dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return dir;
        }

        public static Process Start(string part, string exe, params string[] args)
        {
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(Root, part, "bin", exe) + "\" " + string.Join(" ", Array.ConvertAll(args, a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardInput = true,
            };
            return Process.Start(psi);
        }

        /// <summary>Runs to the end (at most a minute) and gives the exit code and all output.</summary>
        public static int Run(string part, string exe, out string output, params string[] args)
        {
            using (Process p = Start(part, exe, args))
            {
                output = p.StandardOutput.ReadToEnd();
                if (!p.WaitForExit(60000)) { p.Kill(); throw new TimeoutException(exe); }
                return p.ExitCode;
            }
        }
    }
}
