using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using TwoFactorAuthNet;

namespace GartaTec
{
    /// <summary>The site's home and sign-in page; ?logout=1 signs out.</summary>
    public class _Default : Page
    {
        protected TextBox txtUser;
        protected TextBox txtPassword;
        protected TextBox txtCode;
        protected Button btnLogin;
        protected Button btnLogout;
        protected Panel pnlLogin;
        protected Panel pnlSignedIn;
        protected Literal litUser;
        protected Literal litMsg;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.QueryString["logout"] != null)
                Session.Clear();
            pnlLogin.Visible = Session["user"] == null;
            pnlSignedIn.Visible = Session["user"] != null;
            if (Session["user"] != null)
                litUser.Text = Server.HtmlEncode(Session["user"].ToString());
        }

        /// <summary>
        /// Checks the user's password (and two-factor code when the user has a secret). Returns the
        /// user's row as column name = value, or null. api.ashx checks sign-ins through it too.
        /// </summary>
        public static Dictionary<string, string> CheckLogin(ref dbinterface db, string username, string password, string code)
        {
            string[] cols = { "user_id", "username", "salt", "hash", "admin", "email", "timezone", "access_level", "sqlauth", "2facode" };
            Dictionary<string, string> row = new Dictionary<string, string>();
            foreach (string c in cols)
                row[c] = db.get_data(dbinterface._userTable_name, c, dbinterface._userTable_usernameColname, username ?? string.Empty);
            if (row["salt"] == string.Empty || !new Hashpw().AreEqual(password ?? string.Empty, row["hash"], row["salt"]))
                return null;
            if (code != null && row["2facode"] != string.Empty && !new TwoFactorAuth("RENVENIX").VerifyCode(row["2facode"], code))
                return null;
            return row;
        }

        protected void btnLogin_Click(object sender, EventArgs e)
        {
            dbinterface db = new dbinterface();
            Dictionary<string, string> row = CheckLogin(ref db, txtUser.Text, txtPassword.Text, txtCode.Text);
            Tools tools = new Tools();
            if (row == null)
            {
                tools.Log(ref db, "Failed sign-in for " + txtUser.Text, txtUser.Text, Request.UserHostAddress);
                db.disconnect();
                litMsg.Text = "<div class=\"ErrorContainer\">Wrong user name, password or two-factor code.</div>";
                return;
            }
            tools.Log(ref db, "Signed in", row["username"], Request.UserHostAddress);
            db.disconnect();
            bool admin = row["admin"] == MashToolsSharp._var.yes;
            Session["user"] = row["username"];
            Session["username"] = row["username"];
            Session["user_id"] = row["user_id"];
            Session["UserIP"] = Request.UserHostAddress;
            Session["UserLoggedIn"] = "true";
            Session["loggedin"] = "true";
            Session[mdl.myip()] = row["username"];
            Session["UserType"] = admin ? "Admin" : "User";
            Session["Role"] = admin ? "Admin" : "User";
            Session["Inside"] = admin ? "Yes" : "No";
            Session["theme"] = admin ? "1" : "0";
            Session["adminlogin"] = admin ? "1" : "0";
            Session["adminlevel"] = admin ? "108" : row["access_level"];
            Session["SQLAUTH"] = row["sqlauth"];
            Session["myCID"] = row["email"];
            Session["access_level"] = row["access_level"];
            Session["user_timezone"] = row["timezone"];
            Session["ADUTZ"] = row["timezone"];
            Session["AppSrvId"] = row["user_id"];
            Response.Redirect(admin ? "adminmenu.aspx" : "usermenu.aspx", true);
        }

        protected void btnLogout_Click(object sender, EventArgs e)
        {
            Session.Clear();
            Response.Redirect("Default.aspx", true);
        }
    }
}
