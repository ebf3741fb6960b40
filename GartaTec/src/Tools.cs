using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Text.RegularExpressions;
using System.Web;

namespace GartaTec
{
    /// <summary>
    /// The panel's shared helpers. A game panel commands the machines that host its servers; those
    /// machines are not rebuilt here: this machine stands for each of them, and the members that
    /// would reach another machine (isrunning, processInfo, getChildrenWrapper, sdefInfo, GetTime,
    /// remote_command, Direxist, Fileexist, CreateDir) run here.
    /// </summary>
    public class Tools
    {
        public class ResourceInfo
        {
            public string cpu, mem, cputime, start;
        }

        public class ResourceInfoSDef
        {
            public double cpu, mem, usedram;
            public int totalcpus;
        }

        private static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>Loads every row of the settings table into Application state.</summary>
        public void setApplicaitonSettings(ref dbinterface db)
        {
            string[] rows = db.custom_multiquery("SELECT `" + dbinterface._setting_table_pkname + "`,`" + dbinterface._serverDef_colname + "` FROM `" + dbinterface._setting_table_name + "`");
            HttpApplicationState app = HttpContext.Current.Application;
            app.Lock();
            for (int i = 0; i < rows.Length; i += 2)
                app[rows[i]] = rows[i + 1];
            app.UnLock();
        }

        public void Log(string message, string user, string ip)
        {
            dbinterface db = new dbinterface();
            Log(ref db, message, user, ip);
            db.disconnect();
        }

        public void Log(ref dbinterface db, string message, string user, string ip)
        {
            db.insert_data("log", new string[] { "time", "message", "user", "ip" }, new string[] { currentUnixTime().ToString(), message, user, ip });
        }

        public string Sitefooter()
        {
            return "&copy; " + DateTime.Now.Year + " " + HttpUtility.HtmlEncode(Convert.ToString(HttpContext.Current.Application["sitename"]));
        }

        public long currentUnixTime()
        {
            return DateTimetoUnixTime(DateTime.UtcNow);
        }

        public long DateTimetoUnixTime(DateTime dt)
        {
            return (long)(dt.ToUniversalTime() - epoch).TotalSeconds;
        }

        public DateTime UnixTimeToDateTime(string unixtime)
        {
            return epoch.AddSeconds(Convert.ToDouble(unixtime));
        }

        /// <summary>The UTC time as local time in the given time zone id.</summary>
        public DateTime UnixTimeToDateTimeLocal(string unixtime, string timezone)
        {
            return TimeZoneInfo.ConvertTimeFromUtc(UnixTimeToDateTime(unixtime), TimeZoneInfo.FindSystemTimeZoneById(timezone));
        }

        public bool PanelIsInMaintMode(ref dbinterface db)
        {
            return db.get_data(dbinterface._setting_table_name, dbinterface._serverDef_colname, dbinterface._setting_table_pkname, dbinterface._setting_mmcolname) == MashToolsSharp._var.yes;
        }

        /// <summary>Each %name% token becomes that server's value in column name; other text stays.</summary>
        public string processVariables(string text, ref dbinterface db, string serverid)
        {
            dbinterface d = db;
            return Regex.Replace(text ?? string.Empty, "%([A-Za-z0-9_]+)%", m =>
            {
                try { return d.get_data(dbinterface._s_tableName, m.Groups[1].Value, dbinterface._s_pkColname, serverid); }
                catch (MySql.Data.MySqlClient.MySqlException) { return m.Value; }
            });
        }

        /// <summary>The keys of the servers the user owns.</summary>
        public string[] myservers(ref dbinterface db, string cid, string accesslevel, string orderby)
        {
            return db.get_multidata("settings", "hash", "owner", cid, string.Empty, null, orderby, false, 0);
        }

        /// <summary>A script block that turns the given text boxes into rich editors.</summary>
        public string tiny_mce(string[] ids)
        {
            return "<script src=\"/js/tinymce/tinymce.min.js\"></script>\n<script type=\"text/javascript\">tinymce.init({ selector: '"
                + string.Join(",", ids.Select(i => "#" + i).ToArray()) + "', promotion: false });</script>\n";
        }

        public bool mailer(ref dbinterface db, string from, string to, string cc, string subject, string body, ref string error)
        {
            MailAddressCollection copies = new MailAddressCollection();
            if (!string.IsNullOrEmpty(cc)) copies.Add(cc);
            return send(from, to, copies, null, subject, body, ref error);
        }

        public bool mailer(ref dbinterface db, string from, string to, MailAddressCollection bcc, string subject, string body, ref string error)
        {
            return send(from, to, null, bcc, subject, body, ref error);
        }

        private bool send(string from, string to, MailAddressCollection cc, MailAddressCollection bcc, string subject, string body, ref string error)
        {
            try
            {
                MailMessage msg = new MailMessage(from, to, subject, body) { IsBodyHtml = true };
                if (cc != null) foreach (MailAddress a in cc) msg.CC.Add(a);
                if (bcc != null) foreach (MailAddress a in bcc) msg.Bcc.Add(a);
                // Mono's SmtpClient does not apply Web.config's delivery method and pickup folder itself.
                System.Net.Configuration.SmtpSection cfg = (System.Net.Configuration.SmtpSection)System.Configuration.ConfigurationManager.GetSection("system.net/mailSettings/smtp");
                new SmtpClient { DeliveryMethod = cfg.DeliveryMethod, PickupDirectoryLocation = cfg.SpecifiedPickupDirectory.PickupDirectoryLocation }.Send(msg);
                return true;
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return false;
            }
        }

        private static Process process(string pid)
        {
            int id;
            if (!int.TryParse(pid, out id) || id <= 0) return null;
            try
            {
                Process p = Process.GetProcessById(id);
                return p.HasExited ? null : p;
            }
            catch (ArgumentException) { return null; }
        }

        /// <summary>True when the process id recorded for the server is a live process.</summary>
        public bool isrunning(int serverid, ref dbinterface db, ref string console)
        {
            string pid = db.get_data(dbinterface._s_tableName, "pid", dbinterface._s_pkColname, serverid);
            bool running = process(pid) != null;
            console = "pid " + pid + (running ? " is running" : " is not running");
            return running;
        }

        /// <summary>cpu use (percent over its life), memory (MB), cpu time and start of a process.</summary>
        public ResourceInfo processInfo(string pid, string server, string serverid, ref dbinterface db)
        {
            ResourceInfo info = new ResourceInfo { cpu = "0", mem = "0", cputime = string.Empty, start = string.Empty };
            Process p = process(pid);
            if (p == null) return info;
            double life = (DateTime.Now - p.StartTime).TotalMilliseconds;
            info.cpu = string.Format("{0:0.0}%", life > 0 ? p.TotalProcessorTime.TotalMilliseconds * 100 / life / Environment.ProcessorCount : 0);
            info.mem = (p.WorkingSet64 / 1048576.0).ToString();
            info.cputime = p.TotalProcessorTime.ToString();
            info.start = p.StartTime.ToString();
            return info;
        }

        /// <summary>The child processes of a process, as "pid name".</summary>
        public List<string> getChildrenWrapper(ref dbinterface db, uint pid, int serverid, string server)
        {
            List<string> children = new List<string>();
            foreach (string dir in Directory.GetDirectories("/proc").Where(d => Path.GetFileName(d).All(char.IsDigit)))
            {
                try
                {
                    string stat = File.ReadAllText(Path.Combine(dir, "stat"));
                    string[] rest = stat.Substring(stat.LastIndexOf(')') + 2).Split(' ');
                    if (rest[1] == pid.ToString())
                        children.Add(Path.GetFileName(dir) + " " + stat.Substring(stat.IndexOf('(') + 1, stat.LastIndexOf(')') - stat.IndexOf('(') - 1));
                }
                catch (IOException) { }
            }
            return children;
        }

        public string IntToBin(string value, int digits)
        {
            return Convert.ToString(Convert.ToInt64(string.IsNullOrEmpty(value) ? "0" : value), 2).PadLeft(digits, '0');
        }

        /// <summary>cpu use (percent), memory and used memory (MB) and cpu count of the machine hosting a definition.</summary>
        public ResourceInfoSDef sdefInfo(string sdefid, ref dbinterface db)
        {
            ResourceInfoSDef info = new ResourceInfoSDef { totalcpus = Environment.ProcessorCount };
            info.cpu = Math.Min(100, Convert.ToDouble(File.ReadAllText("/proc/loadavg").Split(' ')[0], System.Globalization.CultureInfo.InvariantCulture) * 100 / info.totalcpus);
            Dictionary<string, double> mem = File.ReadAllLines("/proc/meminfo").Select(l => l.Split(new[] { ':', ' ' }, StringSplitOptions.RemoveEmptyEntries))
                .ToDictionary(f => f[0], f => Convert.ToDouble(f[1]) / 1024);
            info.mem = mem["MemTotal"];
            info.usedram = mem["MemTotal"] - mem["MemAvailable"];
            return info;
        }

        /// <summary>The clock (UTC) of the machine hosting a server.</summary>
        public DateTime GetTime(ref dbinterface db, int serverid, ref string console)
        {
            return DateTime.UtcNow;
        }

        /// <summary>Runs a command on the server's machine; file_verify answers the size of a file.</summary>
        public bool remote_command(ref dbinterface db, int serverid, string command, string argument, ref string result, int sdefid)
        {
            if (command == "file_verify" && File.Exists(argument))
            {
                result = argument + " (" + new FileInfo(argument).Length + " bytes)";
                return true;
            }
            result = "unknown command or missing file";
            return false;
        }

        public bool Direxist(ref dbinterface db, int sdefid, string dir, ref string error)
        {
            return Directory.Exists(dir);
        }

        public bool Fileexist(ref dbinterface db, int sdefid, string file, ref string error)
        {
            return File.Exists(file);
        }

        public bool CreateDir(ref dbinterface db, int sdefid, string dir, ref string error)
        {
            try { Directory.CreateDirectory(dir); return true; }
            catch (Exception ex) { error = ex.Message; return false; }
        }

        public bool havesteamcmd(ref dbinterface db, int sdefid, ref string error)
        {
            return File.Exists(Path.Combine(Convert.ToString(HttpContext.Current.Application["steamcmddir"]), "steamcmd.sh"));
        }

        /// <summary>Joins two path parts with the separator of the script type's system.</summary>
        public string combine(string scripttype, string first, string second)
        {
            char sep = scripttype == "bat" ? '\\' : '/';
            return first.TrimEnd('/', '\\') + sep + second.TrimStart('/', '\\');
        }

        public string fix_cfgfile_path_sep(string file)
        {
            return file.Replace('\\', Path.DirectorySeparatorChar);
        }

        public bool startsrvr(int serverid, string user, string mode, ref string result, ref dbinterface db)
        {
            Process p = Process.Start(db.get_data(dbinterface._s_tableName, "path", dbinterface._s_pkColname, serverid));
            db.update_data(dbinterface._s_tableName, "pid", p.Id.ToString(), dbinterface._s_pkColname, serverid);
            result = "started pid " + p.Id;
            return true;
        }

        public bool newServerEmail(ref dbinterface db, ref string error, int userid, int serverid, string webpage, string name, string ip)
        {
            string to = db.get_data(dbinterface._userTable_name, "email", dbinterface._userTable_pkName, userid);
            return mailer(ref db, Convert.ToString(HttpContext.Current.Application["web_address"]), to, string.Empty, "New server " + serverid, name + " (" + ip + ") " + webpage, ref error);
        }
    }
}
