/*
 * Queries a voice server's status by running the external tool vutil.exe from a given folder, then
 * parses its text reply one line at a time into public string fields. Request builds an escaped
 * argument string, reads all of the tool's output, and passes each remaining line to Parse. Parse
 * matches a key prefix with StrKey and stores the value, percent-decoding text fields with
 * StrDecode. CHANNEL and CLIENT lines are parsed by the nested classes into entries appended, in
 * reply order, to m_channellist and m_clientlist. After a request, ChannelPathName and
 * VentriloDisplayEX1 read those lists to build a backslash-joined channel path or nested HTML
 * tables that accumulate in disp.
 */
namespace GartaTec
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Net;
    using System.Text;
    using System.Threading;

    public class VentriloStatus
    {
        /// <summary>
        /// Set by Parse from an ERROR line, and by Request when the tool is missing or cannot be
        /// started.
        /// </summary>
        public string m_error;
        public string m_name;
        public string m_phonetic;
        public string m_comment;
        public string m_maxclients;
        public string m_voicecodec_code;
        public string m_voicecodec_desc;
        public string m_voiceformat_code;
        public string m_voiceformat_desc;
        public string m_uptime;
        public string m_platform;
        public string m_version;
        /// <summary>
        /// Kept as the raw text from the reply; nothing here converts it or checks it against
        /// m_channellist.
        /// </summary>
        public string m_channelcount;
        public string m_channelfields;
        public VentriloStatus.CVentriloChannel[] m_channellist;
        /// <summary>
        /// Raw text from CLIENTCOUNT. VentriloDisplayEX1 converts it and uses it as the bound for
        /// m_clientlist, so it must not exceed the number of CLIENT lines parsed.
        /// </summary>
        public string m_clientcount;
        public string m_clientfields;
        public VentriloStatus.CVentriloClient[] m_clientlist;
        public string m_auth;
        /// <summary>
        /// HTML built up by VentriloDisplayEX1; nothing here clears it, so every call appends to
        /// earlier output.
        /// </summary>
        public string disp = string.Empty;

        public VentriloStatus()
        {
        }

        /// <summary>
        /// Case-insensitive prefix match on "key=" or "key: " (the CHANNEL and CLIENT lines). On a
        /// match res gets the rest of src untrimmed; otherwise res keeps its old value. Example:
        /// "Name=Lobby" with key "NAME" gives "Lobby".
        /// </summary>
        public bool StrKey(string src, string key, ref string res)
        {
            key += "=";
            // Rewrites a "key: " prefix into the "key=" form. Example: src "Client: UID=1" with
            // key "CLIENT=" matches "client: ", and src becomes "CLIENT=" + src.Substring(8),
            // which is "CLIENT=UID=1".
            if (src.ToLower().StartsWith(key.ToLower().Replace("=", ": "))) src = key + src.Substring(key.Length + 1);
            if (!src.ToLower().StartsWith(key.ToLower()))
                return false;
            res = src.Substring(key.Length);
            return true;
        }

        /// <summary>
        /// Appends to disp a table for channel cid, headed by the HTML-encoded name. It adds a cell
        /// group for each client whose m_cid equals cid, then recurses for each channel whose m_pid
        /// equals cid, so the nesting follows the parent links and needs them to form a tree. bgidx
        /// grows by one per level but is not used in the output. Clients and channels are read from
        /// stat, and output goes to this instance's disp.
        /// </summary>
        public void VentriloDisplayEX1(ref VentriloStatus stat, string name, string cid, int bgidx)
        {
            this.disp += "<table>";
            this.disp += "<tr><td colspan='3' bgcolor='#cccccc'>";
            this.disp += WebUtility.HtmlEncode(name);
            this.disp += "</td></tr>";
            this.disp += "<tr>";
            // A null m_clientcount converts to 0, so no clients are listed. The count is converted
            // again on every pass.
            for (int index = 0; index < Convert.ToInt32(stat.m_clientcount); ++index)
            {
                VentriloStatus.CVentriloClient mClient = stat.m_clientlist[index];
                if (mClient.m_cid == cid)
                {
                    this.disp += "<td><img src='images/ventrilo.gif'></td>";
                    this.disp += "<td>";
                    this.disp += WebUtility.HtmlEncode(mClient.m_name);
                    this.disp += "</td>";
                    this.disp += "<td></td>";
                }
            }
            // m_channellist stays null when the reply had no CHANNEL lines.
            if (stat.m_channellist != null)
            {
                for (int index = 0; index < stat.m_channellist.Length; ++index)
                {
                    if (stat.m_channellist[index].m_pid == cid)
                    {
                        this.VentriloDisplayEX1(ref stat, stat.m_channellist[index].m_name, stat.m_channellist[index].m_cid, bgidx + 1);
                    }
                }
            }
            this.disp += "</tr>";
            this.disp += "</table>";
            this.disp += "<br>";
        }

        /// <summary>
        /// Splits at the first sep and skips one character after it: "A=B" with "=" gives "A" and
        /// "B". With no sep, d1 is the whole src and d2 is left unchanged.
        /// </summary>
        public void StrSplit(string src, string sep, ref string d1, ref string d2)
        {
            int index = src.IndexOf(sep);
            if (index == -1)
            {
                d1 = src;
            }
            else
            {
                d1 = src.Substring(0, index);
                d2 = src.Substring(index + 1);
            }
        }

        /// <summary>
        /// Replaces each "%XX" with the character whose code is hex XX and copies all other
        /// characters. Example: "Lobby%20One" becomes "Lobby One". A "%" with fewer than two
        /// characters after it makes Substring throw, and non-hex digits make Convert.ToInt16
        /// throw. src is taken by ref but is not changed.
        /// </summary>
        public string StrDecode(ref string src)
        {
            string str = string.Empty;
            for (int index = 0; index < src.Length; ++index)
            {
                if (src.Substring(index, 1) == "%")
                {
                    str += ((char)Convert.ToInt16(src.Substring(index + 1, 2), 16)).ToString();
                    // Skips the two hex digits; the loop's increment then moves past them.
                    index += 2;
                }
                else
                    str += src.Substring(index, 1);
            }
            return str;
        }

        /// <summary>
        /// Handles one reply line, and the first matching key wins. It returns -1 on ERROR, which
        /// makes Request stop, 0 for a recognised key, and 1 for any other line. Fields passed
        /// straight to StrKey by ref keep their old value when the key does not match.
        /// </summary>
        public int Parse(string str)
        {
            int index = str.IndexOf("\n");
            // Only text before the first newline is used. If the newline is the first character,
            // the whole rest is kept; it then matches no key and Parse returns 1.
            if (index > 0)
                str = str.Substring(0, index);
            string res = string.Empty;
            // Removes a trailing "\r" and spaces so they do not end up in stored values.
            str = str.TrimEnd();
            if (this.StrKey(str, "ERROR", ref res))
            {
                this.m_error = res;
                return -1;
            }
            if (this.StrKey(str, "NAME", ref res))
            {
                this.m_name = this.StrDecode(ref res);
                return 0;
            }
            if (this.StrKey(str, "PHONETIC", ref res))
            {
                this.m_phonetic = this.StrDecode(ref res);
                return 0;
            }
            if (this.StrKey(str, "COMMENT", ref res))
            {
                this.m_comment = this.StrDecode(ref res);
                return 0;
            }
            // AUTH, MAXCLIENTS and the count and field lines are stored raw, without
            // percent-decoding.
            if (this.StrKey(str, "AUTH", ref this.m_auth))
                return 0;
            if (this.StrKey(str, "MAXCLIENTS", ref this.m_maxclients))
                return 0;
            if (this.StrKey(str, "VOICECODEC", ref res))
            {
                // Only the description is decoded. Without "," the description keeps its previous
                // value.
                this.StrSplit(res, ",", ref this.m_voicecodec_code, ref this.m_voicecodec_desc);
                this.m_voicecodec_desc = this.StrDecode(ref this.m_voicecodec_desc);
                return 0;
            }
            if (this.StrKey(str, "VOICEFORMAT", ref res))
            {
                this.StrSplit(res, ",", ref this.m_voiceformat_code, ref this.m_voiceformat_desc);
                this.m_voiceformat_desc = this.StrDecode(ref this.m_voiceformat_desc);
                return 0;
            }
            // Uptime is stored as received, without percent-decoding.
            if (this.StrKey(str, "UPTIME", ref res))
            {
                this.m_uptime = res;
                return 0;
            }
            if (this.StrKey(str, "PLATFORM", ref res))
            {
                this.m_platform = this.StrDecode(ref res);
                return 0;
            }
            if (this.StrKey(str, "VERSION", ref res))
            {
                this.m_version = this.StrDecode(ref res);
                return 0;
            }
            if (this.StrKey(str, "CHANNELCOUNT", ref this.m_channelcount))
                return 0;
            if (this.StrKey(str, "CHANNELFIELDS", ref this.m_channelfields))
                return 0;
            // Grows the list by one for each line: a new array one longer gets the old entries,
            // the new channel goes last, and the result is copied into a fresh m_channellist.
            // Example: with 2 channels the array has length 3, GetUpperBound(0) is 2, and the new
            // channel lands at index 2.
            if (this.StrKey(str, "CHANNEL", ref res))
            {
                VentriloStatus.CVentriloChannel channel = new VentriloStatus.CVentriloChannel();
                channel.Parse(res);
                VentriloStatus.CVentriloChannel[] channels;
                if (this.m_channellist != null)
                {
                    channels = new VentriloStatus.CVentriloChannel[this.m_channellist.Length + 1];
                    this.m_channellist.CopyTo(channels, 0);
                }
                else
                    channels = new VentriloStatus.CVentriloChannel[1];
                channels[channels.GetUpperBound(0)] = channel;
                this.m_channellist = new VentriloStatus.CVentriloChannel[channels.Length];
                channels.CopyTo(this.m_channellist, 0);
                return 0;
            }
            if (this.StrKey(str, "CLIENTCOUNT", ref this.m_clientcount))
                return 0;
            if (this.StrKey(str, "CLIENTFIELDS", ref this.m_clientfields))
                return 0;
            // Clients are appended the same way as channels, in reply order.
            if (this.StrKey(str, "CLIENT", ref res))
            {
                VentriloStatus.CVentriloClient client = new VentriloStatus.CVentriloClient();
                client.Parse(res);
                VentriloStatus.CVentriloClient[] clients;
                if (this.m_clientlist != null)
                {
                    clients = new VentriloStatus.CVentriloClient[this.m_clientlist.Length + 1];
                    this.m_clientlist.CopyTo(clients, 0);
                }
                else
                    clients = new VentriloStatus.CVentriloClient[1];
                clients[clients.GetUpperBound(0)] = client;
                this.m_clientlist = new VentriloStatus.CVentriloClient[clients.Length];
                clients.CopyTo(this.m_clientlist, 0);
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// Linear search by m_cid that returns the first match. It returns null when the list is
        /// null or nothing matches.
        /// </summary>
        public VentriloStatus.CVentriloChannel ChannelFind(string cid)
        {
            if (this.m_channellist == null)
                return null;
            for (int index = 0; index < this.m_channellist.Length; ++index)
            {
                if (this.m_channellist[index].m_cid == cid)
                    return this.m_channellist[index];
            }
            return null;
        }

        /// <summary>
        /// Walks up through m_pid links until a parent is not found and prefixes each name with a
        /// backslash, so the root comes first. Example: channel "B" with pid 1, under channel 1 "A"
        /// with pid 0, and no channel 0, gives "A\B". idx must be a valid index into a non-null
        /// m_channellist, and the parent links must not form a loop.
        /// </summary>
        public string ChannelPathName(int idx)
        {
            VentriloStatus.CVentriloChannel mChannel = this.m_channellist[idx];
            string str = mChannel.m_name;
            while (true)
            {
                mChannel = this.ChannelFind(mChannel.m_pid);
                if (mChannel != null)
                    str = mChannel.m_name + "\\" + str;
                else
                    break;
            }
            return str;
        }

        /// <summary>
        /// Quotes a value for a Windows command line only when it contains whitespace or a double
        /// quote; null and empty values are returned unchanged. Backslashes are doubled only before
        /// a quote or the closing quote, and each quote gets one extra backslash. Example: a b\"c
        /// becomes "a b\\\"c".
        /// </summary>
        private static string EscapeArgument(string value)
        {
            if (string.IsNullOrEmpty(value) || value.IndexOfAny(new char[] { ' ', '\t', '\r', '\n', '"' }) < 0)
                return value;
            StringBuilder builder = new StringBuilder("\"");
            int backslashes = 0;
            foreach (char c in value)
            {
                if (c == '\\')
                {
                    ++backslashes;
                    continue;
                }
                builder.Append('\\', c == '"' ? backslashes * 2 + 1 : backslashes);
                builder.Append(c);
                backslashes = 0;
            }
            // Trailing backslashes are doubled so the closing quote is not escaped. Example: a b\
            // becomes "a b\\".
            builder.Append('\\', backslashes * 2);
            builder.Append('"');
            return builder.ToString();
        }

        /// <summary>
        /// Returns 0 on success, and -1 with m_error set when the tool is missing, fails to start
        /// or replies with ERROR. path is the folder that holds the tool.
        /// </summary>
        public int Request(string host, string port, string cmdcode, string cmdpass, string path)
        {
            string arguments = "-q -r -t -c" + EscapeArgument(cmdcode) + " -h" + EscapeArgument(host);
            // The password is passed only when a port is also given.
            if (!string.IsNullOrEmpty(port))
            {
                arguments = arguments + " -p" + EscapeArgument(port);
                if (!string.IsNullOrEmpty(cmdpass))
                    arguments = arguments + " -s" + EscapeArgument(cmdpass);
            }
            Process process = new Process();
            process.StartInfo.FileName = Path.Combine(path, "vutil.exe");
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.Arguments = arguments;
            // Checks for the tool before starting it, so a missing tool is reported by name rather
            // than through an exception.
            if (!File.Exists(process.StartInfo.FileName))
            {
                this.m_error = "missing-vutil-exe";
                return -1;
            }
            try
            {
                process.Start();
            }
            catch (Exception ex)
            {
                this.m_error = "can-not-execute " + process.StartInfo.FileName + " " + ex.Message;
                return -1;
            }
            // Output is read to its end before the wait, so a reply larger than the pipe buffer
            // cannot block the tool; then polls every 10 ms until the tool exits.
            string output = process.StandardOutput.ReadToEnd();
            while (!process.HasExited)
                Thread.Sleep(10);
            process.StandardOutput.Close();
            process.Dispose();
            // Each pass parses the first line, then drops everything up to and including its
            // newline. The loop stops when two or fewer characters remain, such as a trailing
            // "\r\n", or when no newline is left after the last parsed line. Lines where Parse
            // returns 1 are ignored.
            while (output.Length > 2)
            {
                int result = this.Parse(output);
                if (result < 0)
                    return result;
                int startIndex = output.IndexOf("\n");
                if (startIndex >= 0)
                    output = output.Substring(startIndex + 1);
                else
                    break;
            }
            return 0;
        }

        /// <summary>
        /// One channel from a CHANNEL line. Its keys are matched case-insensitively, NAME and COMM
        /// are percent-decoded, unknown keys are ignored, and fields left unset stay empty.
        /// </summary>
        public class CVentriloChannel
        {
            public string m_cid = string.Empty;
            public string m_pid = string.Empty;
            public string m_prot = string.Empty;
            public string m_name = string.Empty;
            public string m_comm = string.Empty;

            public CVentriloChannel()
            {
            }

            public void Parse(string str)
            {
                // Splitting on "," happens before decoding, so commas inside values must arrive
                // percent-encoded.
                string[] strArray = str.Split(',');
                // A separate instance is created only to reach the instance helpers StrSplit and
                // StrDecode.
                VentriloStatus ventrilo = new VentriloStatus();
                for (int index = 0; index < strArray.Length; ++index)
                {
                    string d1 = string.Empty;
                    // d2 is reset for every part, because StrSplit leaves it unchanged when a part
                    // has no "="; such a part therefore gets an empty value.
                    string d2 = string.Empty;
                    ventrilo.StrSplit(strArray[index], "=", ref d1, ref d2);
                    string upper = d1.ToUpper();
                    if (upper == "CID")
                        this.m_cid = d2;
                    else if (upper == "PID")
                        this.m_pid = d2;
                    else if (upper == "PROT")
                        this.m_prot = d2;
                    else if (upper == "NAME")
                        this.m_name = ventrilo.StrDecode(ref d2);
                    else if (upper == "COMM")
                        this.m_comm = ventrilo.StrDecode(ref d2);
                }
            }
        }

        /// <summary>
        /// One client from a CLIENT line, parsed the same way as a channel. Unlike the channel
        /// fields, keys missing from the line leave these fields null.
        /// </summary>
        public class CVentriloClient
        {
            public string m_uid;
            public string m_admin;
            public string m_phan;
            /// <summary>
            /// The id of the channel the client is in, which VentriloDisplayEX1 compares with a
            /// channel's cid.
            /// </summary>
            public string m_cid;
            public string m_ping;
            public string m_sec;
            public string m_name;
            public string m_comm;

            public CVentriloClient()
            {
            }

            public void Parse(string str)
            {
                VentriloStatus ventrilo = new VentriloStatus();
                string[] strArray = str.Split(',');
                for (int index = 0; index < strArray.Length; ++index)
                {
                    string d1 = string.Empty;
                    string d2 = string.Empty;
                    ventrilo.StrSplit(strArray[index], "=", ref d1, ref d2);
                    string upper = d1.ToUpper();
                    if (upper == "UID")
                        this.m_uid = d2;
                    else if (upper == "ADMIN")
                        this.m_admin = d2;
                    else if (upper == "CID")
                        this.m_cid = d2;
                    else if (upper == "PHAN")
                        this.m_phan = d2;
                    else if (upper == "PING")
                        this.m_ping = d2;
                    else if (upper == "SEC")
                        this.m_sec = d2;
                    else if (upper == "NAME")
                        this.m_name = ventrilo.StrDecode(ref d2);
                    else if (upper == "COMM")
                        this.m_comm = ventrilo.StrDecode(ref d2);
                }
            }
        }
    }
}
