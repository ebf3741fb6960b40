/*
 * Lists tickets and shows one ticket's content in an editor, and can archive a ticket to an HTML
 * file before deleting it. Page_Load rebuilds the list through fillTickets on every request. Each
 * row is a tickettable control whose click calls showTicket, which loads the content and stores
 * the id in Session["TEMPREPLYTICKET"]. Button5_Click reads that id to archive and delete. When
 * Application["mode"] is not "admin", the controls are disabled and a notice is shown instead.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace GartaTec
{
    public partial class tickets : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            btnDel.Attributes["onclick"] = "return confirm('" + (string)GetGlobalResourceObject("language", "confirm_really_delete_ticket") + "');";

            if (Session["adminlogin"] == null)
            {
                Response.Redirect("~/adminlogin.aspx",true);
            }
            Tools tools = new Tools();
            // Registers the editor script from Tools.tiny_mce for TextBox1 under the key "editor",
            // so it is added once per page.
            ClientScript.RegisterClientScriptBlock(this.ToString().GetType(), "editor", tools.tiny_mce(new string[] {TextBox1.ClientID}));

            if (Application["mode"].ToString() != "admin")
            {
                btnDel.Enabled = false;
                btnNew2.Enabled = false;
                btnShowAll.Enabled = false;
                btnReply.Enabled = false;
                btnClose.Enabled = false;
                TextBox1.Visible = true;
                TextBox1.Enabled = false;
                TextBox1.Text = "This ticket system is only for admins, please email if you want to contact us.";
                return;
            }

            // Buttons start hidden and the show-all flag is reset only on first load; postbacks
            // keep whatever state the handlers set.
            if (!this.Page.IsPostBack)
            {
                btnReply.Visible = false;
                btnClose.Visible = false;
                btnDel.Visible = false;
                Session["ShowAll"] = null;
            }

            // This also runs on postbacks because the dynamically loaded rows must be recreated on
            // each request for their OnClick events to fire.
            fillTickets();

        }

        private void fillTickets()
        {
            Tools tools = new Tools();
            string sql = "SELECT ticket_id FROM tickets";
            // Doubling single quotes keeps the user id inside the SQL string literal.
            string sqluser = "SELECT ticket_id FROM tickets WHERE createdby = '" + Session["user_id"].ToString().Replace("'", "''") + "';";
            // Here the show-all flag only hides btnShowAll; both query strings keep the values
            // assigned above.
            if (Session["ShowAll"] != null)
            {
                btnShowAll.Visible = false;
                sql = "SELECT ticket_id FROM tickets";
                sqluser = "SELECT ticket_id FROM tickets WHERE createdby = '" + Session["user_id"].ToString().Replace("'", "''") + "';";
            }


            // The placeholder is cleared first because Button5_Click calls this again after
            // Page_Load has already filled it.
            PlaceHolder1.Controls.Clear();

            bool adminMode = false;
            // Only adminlevel "108" queries every ticket; other levels get the tickets whose
            // createdby matches their user id.
            if (Session["adminlevel"].ToString() == "108")
            {
                adminMode = true;
            }

            dbinterface tDB = new dbinterface();
            string[] tids;
            if (adminMode)
            {
                adminmode.InnerHtml = "<strong>You are in admin mode, you can see all available tickets.</strong>";
                tids = tDB.custom_multiquery(sql);
            }
            else
            {
                tids = tDB.custom_multiquery(sqluser);
            }

            foreach (string tid in tids)
            {
                System.Web.UI.Control ctrl = LoadControl("~/includes/tickettable.ascx");
                TicketTable tktble = (TicketTable)ctrl;
                tktble.tid = Int32.Parse(tid);
                // Fields are read by position in SELECT order: 0 is subject, 1 is status, 2 is
                // timestamp and 4 is opener.
                string[] getdata = tDB.custom_multiquery("SELECT subject,status,timestamp,createdby,opener FROM tickets WHERE ticket_id = " + tktble.tid);
                tktble.Subject = getdata[0];
                string status = getdata[1];
                tktble.nStatus = status;
                // Status "98" is shown as open and any other value as closed, while the raw value
                // is also passed to nStatus.
                if (status == "98")
                {
                    tktble.Status = (string)GetGlobalResourceObject("language", "status_open");
                }
                else
                {
                    tktble.Status = (string)GetGlobalResourceObject("language", "status_closed");
                }
                // The Unix timestamp is converted to the time zone stored in
                // Session["user_timezone"].
                tktble.Date = tools.UnixTimeToDateTimeLocal(getdata[2], Session["user_timezone"].ToString()).ToString();
                tktble.User = getdata[4];

                // The click handler is attached again on every rebuild, since each rebuild creates
                // new row controls.
                tktble.OnClick += new TicketTable.TicketTableClick(showTicket);
                PlaceHolder1.Controls.Add(ctrl);

            }

            tDB.disconnect();
        }

        private void showTicket(int recn)
        {
            dbinterface tDB = new dbinterface();
            TextBox1.Text = tDB.get_data("tickets", "content", "ticket_id", recn);
            TextBox1.Visible = true;
            btnClose.Visible = true;
            btnReply.Visible = true;
            btnCancel.Visible = true;
            // Kept across postbacks so Button5_Click knows which ticket to archive and delete.
            Session["TEMPREPLYTICKET"] = recn;

            if (Session["adminlevel"].ToString() == "108")
            {
                btnDel.Visible = true;
            }

            
        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            // This takes effect on the next fillTickets run, because Page_Load already built the
            // list for this request.
            Session["ShowAll"] = 1;
            TextBox1.Text = string.Empty;
            TextBox1.Visible = false;
            btnShowAll.Visible = false;
        }

        protected void btnNew2_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/newticket.aspx");
        }
        protected void Button3_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/ticketadmin.aspx");
        }

        protected void btnClose_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/ticketadmin.aspx?2");
        }

        protected void Button5_Click(object sender, EventArgs e)
        {
            // The archive folder sits beside the database path, e.g. a dbdir of C:\data\app.db
            // gives C:\data\ticket.
            string ticketdir = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application["dbdir"].ToString()), "ticket");

            dbinterface tDB = new dbinterface();

            // Depends on showTicket having stored Session["TEMPREPLYTICKET"], whose value is
            // inserted into the query as text.
            string[] data = tDB.custom_multiquery("SELECT content,subject FROM tickets WHERE ticket_id = " + Session["TEMPREPLYTICKET"].ToString());

            string content = data[0];
            string subject = data[1];
            // Each listed character becomes an underscore so the subject can be part of a file
            // name, e.g. ticket 42 with subject Help: login? is saved as 42 - Help_ login_.html.
            subject = subject.Replace('?', '_');
            subject = subject.Replace('!', '_');
            subject = subject.Replace('/', '_');
            subject = subject.Replace('\\', '_');
            subject = subject.Replace('*', '_');
            subject = subject.Replace(':', '_');
            subject = subject.Replace('"', '_');
            subject = subject.Replace('<', '_');
            subject = subject.Replace('>', '_');
            subject = subject.Replace('|', '_');

            if (!System.IO.Directory.Exists(ticketdir))
            {
                System.IO.Directory.CreateDirectory(ticketdir);
            }

            System.IO.TextWriter writer = new System.IO.StreamWriter(System.IO.Path.Combine(ticketdir, Session["TEMPREPLYTICKET"].ToString() + " - " + subject + ".html"));
            writer.Write(content);
            writer.Close();
            // The row is deleted only after the file write returns, so a failed write leaves the
            // ticket in the database.
            tDB.del_data("tickets", "ticket_id", Session["TEMPREPLYTICKET"].ToString());

            Session["TEMPREPLYTICKET"] = null;

            tDB.disconnect();


            TextBox1.Visible = false;
            btnClose.Visible = false;
            btnReply.Visible = false;
            btnCancel.Visible = false;
            btnNew2.Visible = true;
            btnDel.Visible = false;
            // Rebuilds the list so the deleted ticket's row is gone in this same response.
            fillTickets();
        }

        protected void btnCancel_Click1(object sender, EventArgs e)
        {
            Response.Redirect("~/ticketadmin.aspx?3");
        }
    }
}
