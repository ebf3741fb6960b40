using System.Web;

namespace GartaTec
{
    /// <summary>
    /// The API that peldelor posts to: u and p sign in as on Default.aspx, c is the command and i a
    /// server id. c=alive answers whether the sign-in is good, c=running whether server i's recorded
    /// process is alive. Replies are "OK:  value" or "ERROR:  reason".
    /// </summary>
    public class api : IHttpHandler
    {
        public bool IsReusable { get { return false; } }

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            dbinterface db = new dbinterface();
            context.Response.Write(answer(ref db, context.Request.Form["u"], context.Request.Form["p"], context.Request.Form["i"], context.Request.Form["c"]));
            db.disconnect();
        }

        private static string answer(ref dbinterface db, string u, string p, string i, string c)
        {
            if (_Default.CheckLogin(ref db, u, p, null) == null)
                return "ERROR:  bad user name or password";
            int id;
            switch (c)
            {
                case "alive":
                    return "OK:  true";
                case "running":
                    if (!int.TryParse(i, out id)) return "ERROR:  bad server id";
                    string console = string.Empty;
                    return "OK:  " + (new Tools().isrunning(id, ref db, ref console) ? "true" : "false");
                default:
                    return "ERROR:  unknown command";
            }
        }
    }
}
