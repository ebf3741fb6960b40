using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace Tests
{
    /// <summary>
    /// A small browser for the panel started by ./panel.sh: keeps cookies, follows redirects, and
    /// posts a page's form back with its hidden fields (view state), as a browser does.
    /// </summary>
    public class Browser
    {
        public static readonly string BaseUrl = "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("GARTATEC_PORT") ?? "8080") + "/";
        private readonly CookieContainer cookies = new CookieContainer();
        public string Html = string.Empty;
        public Uri Url;
        public int Status;

        public Browser Get(string path)
        {
            return Send(new Uri(new Uri(BaseUrl), path), null);
        }

        /// <summary>Posts the current page's form: its inputs, selected options and checked boxes, then the given values.</summary>
        public Browser Post(params string[] nameValues)
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(Html, "<input[^>]*>"))
            {
                string name = Attr(m.Value, "name"), type = Attr(m.Value, "type") ?? "text";
                if (name == null || type == "submit" || ((type == "checkbox" || type == "radio") && !m.Value.Contains("checked"))) continue;
                fields[name] = HttpUtility.HtmlDecode(Attr(m.Value, "value") ?? (type == "checkbox" ? "on" : string.Empty));
            }
            foreach (Match m in Regex.Matches(Html, "<select[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                Match sel = Regex.Match(m.Groups[2].Value, "<option[^>]*selected[^>]*value=\"([^\"]*)\"");
                if (!sel.Success) sel = Regex.Match(m.Groups[2].Value, "<option[^>]*value=\"([^\"]*)\"");
                if (sel.Success) fields[HttpUtility.HtmlDecode(m.Groups[1].Value)] = HttpUtility.HtmlDecode(sel.Groups[1].Value);
            }
            foreach (Match m in Regex.Matches(Html, "<textarea[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
                fields[HttpUtility.HtmlDecode(m.Groups[1].Value)] = HttpUtility.HtmlDecode(m.Groups[2].Value.TrimStart('\r', '\n'));
            for (int i = 0; i < nameValues.Length; i += 2)
            {
                if (nameValues[i + 1] == null) fields.Remove(nameValues[i]); else fields[nameValues[i]] = nameValues[i + 1];
            }
            StringBuilder body = new StringBuilder();
            foreach (KeyValuePair<string, string> f in fields)
                body.Append(body.Length == 0 ? "" : "&").Append(HttpUtility.UrlEncode(f.Key)).Append('=').Append(HttpUtility.UrlEncode(f.Value));
            string action = HttpUtility.HtmlDecode(Attr(Regex.Match(Html, "<form[^>]*>").Value, "action") ?? Url.AbsolutePath);
            return Send(new Uri(Url, action), body.ToString());
        }

        /// <summary>Clicks a server control by its ID: a button (by its name) or a link/auto-postback control (__EVENTTARGET).</summary>
        public Browser Click(string id, params string[] nameValues)
        {
            string name = Name(id);
            List<string> values = new List<string>(nameValues);
            if (Regex.IsMatch(Html, "<input[^>]*type=\"submit\"[^>]*name=\"" + Regex.Escape(name) + "\""))
                values.AddRange(new[] { name, Attr(Regex.Match(Html, "<input[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*>").Value, "value") });
            else
                values.AddRange(new[] { "__EVENTTARGET", name });
            return Post(values.ToArray());
        }

        /// <summary>The form name of the control whose ID ends with id.</summary>
        public string Name(string id)
        {
            Match m = Regex.Match(Html, "name=\"([^\"]*\\$" + Regex.Escape(id) + ")\"");
            if (m.Success) return m.Groups[1].Value;
            m = Regex.Match(Html, "__doPostBack\\(&#39;([^&]*\\$" + Regex.Escape(id) + ")&#39;|__doPostBack\\('([^']*\\$" + Regex.Escape(id) + ")'");
            if (!m.Success) throw new InvalidOperationException("no control " + id + " on " + Url + "\n" + Html);
            return m.Groups[1].Success && m.Groups[1].Value != "" ? m.Groups[1].Value : m.Groups[2].Value;
        }

        public Browser SignIn(string user, string password, string code = "")
        {
            return Get("Default.aspx").Click("btnLogin", Name("txtUser"), user, Name("txtPassword"), password, Name("txtCode"), code);
        }

        /// <summary>Runs a query on adminsql.aspx as the admin and gives its output.</summary>
        public static string Sql(string query)
        {
            Browser admin = new Browser().SignIn("admin", "admin-pass").Get("adminsql.aspx");
            admin.Click("Button1", admin.Name("TextBox1"), query);
            int at = admin.Html.IndexOf("id=\"ctl00_ContentPlaceHolder1_sqlout\">");
            return admin.Html.Substring(at, admin.Html.IndexOf("</div>", at) - at).Substring(38);
        }

        /// <summary>Adds a user through adminsql.aspx, its password hashed as the panel does.</summary>
        public static void CreateUser(string name, string password, string admin, string sqlauth)
        {
            string salt = new GartaTec.Hashpw().CreateSalt();
            Sql("INSERT INTO users (username, salt, hash, admin, sqlauth) VALUES ('" + name + "', '" + salt + "', '" + new GartaTec.Hashpw().GenerateHash(password, salt) + "', '" + admin + "', '" + sqlauth + "')");
        }

        private static string Attr(string tag, string attr)
        {
            Match m = Regex.Match(tag, "\\s" + attr + "=\"([^\"]*)\"");
            return m.Success ? m.Groups[1].Value : null;
        }

        private Browser Send(Uri url, string body)
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.CookieContainer = cookies;
            req.AllowAutoRedirect = true;
            if (body != null)
            {
                req.Method = "POST";
                req.ContentType = "application/x-www-form-urlencoded";
                byte[] data = Encoding.UTF8.GetBytes(body);
                using (Stream s = req.GetRequestStream()) s.Write(data, 0, data.Length);
            }
            HttpWebResponse resp;
            try { resp = (HttpWebResponse)req.GetResponse(); }
            catch (WebException e) when (e.Response != null) { resp = (HttpWebResponse)e.Response; }
            using (resp)
            using (StreamReader r = new StreamReader(resp.GetResponseStream()))
            {
                Html = r.ReadToEnd();
                Url = resp.ResponseUri;
                Status = (int)resp.StatusCode;
            }
            return this;
        }
    }
}
