/*
 * Runs SQL text typed into TextBox1 on an admin-only page and writes the returned rows into the
 * sqlout element. Page_Load checks the session username and Role on each request. Button1_Click
 * also checks the SQLAUTH session flag, calls dbinterface.custom_multiquery, then logs the query
 * through Tools on the same connection. Any error replaces the output with the HTML-encoded
 * exception message.
 */
using System;
using System.Web.UI.WebControls;

namespace GartaTec
{
    public class adminsql : System.Web.UI.Page
    {
        protected TextBox TextBox1;
        protected Button Button1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl sqlout;

        public adminsql() { }

        /// <summary>
        /// Redirect with true ends the response, so Role is read with ToString only when both
        /// session keys are present.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (Session["username"] == null)
            {
                Response.Redirect("default.aspx", true);
            }
            if (Session["Role"] == null)
            {
                Response.Redirect("Login.aspx", true);
            }
            if (Session["Role"].ToString() != "Admin")
            {
                Server.Transfer("Login.aspx");
            }
        }

        protected void Button1_Click(object sender, System.EventArgs e)
        {
            // Only the exact string "0" blocks the tool; any other value runs the query.
            if (Session["SQLAUTH"].ToString() == "0")
            {
                sqlout.InnerHtml = "You have not been authorized to use this tool.";
            }
            else
            {
                sqlout.InnerHtml = string.Empty;
                dbinterface dbinterface = null;
                try
                {
                    System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
                    dbinterface = new dbinterface();
                    object[] values = dbinterface.custom_multiquery(TextBox1.Text);
                    // Each returned element is cast to string and HTML-encoded, then followed by a
                    // line break.
                    foreach (string str in values)
                        stringBuilder.Append(Server.HtmlEncode(str) + "<BR>");
                    if (values.Length == 0)
                        sqlout.InnerHtml = "Query executed but no records were returned. <BR>";
                    else
                        sqlout.InnerHtml = sqlout.InnerHtml + stringBuilder.ToString();
                    // Logging runs after the output is built and before disconnect, because it
                    // reuses the open dbinterface.
                    Tools tools = new Tools();
                    tools.setApplicaitonSettings(ref dbinterface);
                    tools.Log(ref dbinterface, "Perfomed a custom SQL query. Query: " + TextBox1.Text, string.Empty, string.Empty);
                    dbinterface.disconnect();
                }
                catch (Exception ex)
                {
                    sqlout.InnerHtml = Server.HtmlEncode(ex.Message);
                    // The null check covers a failure in the dbinterface constructor, before any
                    // connection object exists.
                    if (dbinterface != null) dbinterface.disconnect();
                }
            }
        }
    }
}
