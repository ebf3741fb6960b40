/*
 * A logged-in user opens a support ticket here. Page_Load sends users without a session CID to
 * login, disables submitting when the application "forum" flag is not "Enabled", attaches the
 * rich-text editor and, on first load only, fills the server and category lists from the database.
 * btnSubmit_Click checks the input, prefixes the message with player, time, category and server
 * details, inserts a ticket row and emails the configured contact address before returning to the
 * default page.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace GartaTec
{
    public partial class NewTicket : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Redirect with true ends the request, so nothing below runs without a CID.
            if (Session["myCID"] == null)
                Response.Redirect("login.aspx", true);
            // ToString on a missing entry throws, so "forum" must exist at application level.
            if (Application["forum"].ToString() != "Enabled")
            {
                btnSubmit.Enabled = false;
                txtMsg.Text = "Support tickets are not enabled.";
                return;
            }
            Tools tools = new Tools();
            // Registered on every request, postbacks included, since script blocks are not kept
            // between requests.
            ClientScript.RegisterClientScriptBlock(this.ToString().GetType(), "tiny_mce", tools.tiny_mce(new string[] { txtMsg.ClientID }));
            // List items persist in view state, so they are loaded only on the first request.
            if (this.Page.IsPostBack)
                return;

            dbinterface db = new dbinterface();
            string[] myServers = tools.myservers(ref db, Session["myCID"].ToString(), Session["access_level"].ToString(), string.Empty);
            ddlServer.Items.Clear();
            // Value "0" means the ticket is tied to no server; real servers use their hash as
            // value.
            ddlServer.Items.Add(new ListItem("Server Independent", "0"));
            string tmpSName = string.Empty;
            foreach (string s in myServers)
            {
                // For example, a server hash "ab12" whose processed name is "Alpha" shows as
                // "Alpha (ab12)".
                tmpSName = db.get_data("settings", "sName", "hash", s);
                tmpSName = tools.processVariables(tmpSName, ref db, s);
                ddlServer.Items.Add(new ListItem(tmpSName + " (" + s + ")", s));
            }
            //fill the TroubleCats with stuff from the database
            string[] tmpTCats = db.get_multidata("supportcats", "tCat", "active", "true", string.Empty, string.Empty, "tCat", false, 0);
            ddlTroubleCats.Items.Clear();
            // With no active categories the list stays empty; the connection is closed on both
            // paths.
            if (tmpTCats.Length == 0)
            {
                db.disconnect();
                return;
            }

            foreach (string tc in tmpTCats)
                ddlTroubleCats.Items.Add(tc);

            db.disconnect();
        }

        #region Message functions (RemoveMsgs, NewInfo, NewAttention)

        /// <summary>
        /// Remove all of the messages
        /// </summary>
        private void RemoveMsgs()
        {
            lblError.InnerHtml = string.Empty;
            lblError.Attributes["style"] = string.Empty;
        }
        /// <summary>
        /// Set the message with a new information message
        /// </summary>
        /// <param name="s">Message</param>
        private void NewInfo(string s)
        {
            lblError.Attributes["style"] = "color:#FF0055; background-color:#FFFCC4; background-image:url('images/icons/tooltip.png'); background-position:left; background-repeat:no-repeat; padding-left:20px;";
            lblError.InnerHtml = s;
        }
        /// <summary>
        /// Set the message with an attention message
        /// </summary>
        /// <param name="s">Message</param>
        private void NewAttention(string s)
        {
            lblError.Attributes["style"] = "color:#FF0055; background-color:#FFFCC4; background-image:url('images/icons/attention.png'); background-position:left; background-repeat:no-repeat; padding-left:20px;";
            lblError.InnerHtml = s;
        }
        #endregion

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            Tools tools = new Tools();
            // Any value under "sTicket" blocks another ticket in this session.
            if (Session["sTicket"] != null)
            {
                NewInfo(HttpContext.GetGlobalResourceObject("Tickets", "why_spam").ToString());
                return;
            }

            // Either an empty subject or an empty message rejects the submission.
            if ((txtMsg.Text == string.Empty | txtSubject.Text == string.Empty))
            {
                NewInfo(HttpContext.GetGlobalResourceObject("Tickets", "valid_input").ToString());
                return;
            }
            string mailError = string.Empty;
            string myCID = Session["myCID"].ToString();
            // connect to db
            dbinterface db = new dbinterface();
            //grab the character of that account
            string tmpPlayerNAME = db.get_data("characters", "myCID", "CID", myCID);
            // One UTC instant feeds both the readable header time and the Unix timestamp stored
            // with the ticket.
            DateTime dt = DateTime.UtcNow;
            string tmpCatName = string.Empty;
            // An empty category list gives empty Text, so the category line is then left out.
            if (ddlTroubleCats.Text != string.Empty)
            { tmpCatName = "<br>" + HttpContext.GetGlobalResourceObject("Tickets", "trouble_cat").ToString() + ": " + ddlTroubleCats.Text; }
            // The typed text is replaced by a header plus the text, using <br> for HTML; this
            // combined text is both stored and mailed.
            txtMsg.Text = HttpContext.GetGlobalResourceObject("Tickets", "player").ToString() + ": " + tmpPlayerNAME + " " + HttpContext.GetGlobalResourceObject("Tickets", "account").ToString() + " " + dt.ToString() + ")" + tmpCatName + "<br>" + HttpContext.GetGlobalResourceObject("Tickets", "tAbouts").ToString() + ": " + ddlServer.SelectedItem.Text + "<br>" + txtMsg.Text;
            //add the message to a new ticket
            db.insert_data("tickets", new string[] { "createdby", "subject", "server", "content", "timestamp", "opener" }, new string[] { Session["user_id"].ToString(), txtSubject.Text, "0", txtMsg.Text, tools.DateTimetoUnixTime(dt).ToString(), Session["myCID"].ToString() });
            //now send an email to support and admins
            string tmpEmails = db.custom_query("SELECT * FROM (SELECT myCID FROM characters WHERE access_level >= '0')characters INNER JOIN (SELECT email FROM accounts where isActive='true')accounts ON characters.myCID=accounts.email").ToString();

            // The mail goes to the contact address held in configuration.
            string myEmail = db.get_data("configuration", "contactinfo", "security", "specified_email");
            string webAdd = Application["web_address"].ToString();
            // A failed send is only logged; the ticket stays stored and the user is still
            // redirected.
            if (!tools.mailer(ref db, webAdd, myEmail, string.Empty, HttpContext.GetGlobalResourceObject("Tickets", "new_msg").ToString() + " #" + db.last_insert_id() + ")", txtMsg.Text.Replace(Environment.NewLine, "<br>"), ref mailError))
            {
                tools.Log(ref db, "email to server_support failed. reason: " + mailError, string.Empty, string.Empty);
            }
            // Closed first because Redirect ends the request.
            db.disconnect();
            Response.Redirect("default.aspx");
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("default.aspx", true);
        }
    }
}
