/*
 * Gates the contact information page on session login state, then fills its controls from the
 * database and resource strings. Visitors without a "loggedin" session value go to the site root,
 * and any value other than "true" goes to the javascript page. When an email is already in
 * session, only a returning-visitor message is shown. Otherwise, on the first load the configured
 * address, extra text and optional captcha markup are written into the page before the database
 * connection is closed.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GartaTec
{
public class contactinfo_new : System.Web.UI.Page
{
    protected System.Web.UI.WebControls.Literal Literal1;
    protected System.Web.UI.WebControls.Panel Panel1;
    protected System.Web.UI.HtmlControls.HtmlGenericControl header;
    protected System.Web.UI.HtmlControls.HtmlGenericControl content;
    protected System.Web.UI.HtmlControls.HtmlGenericControl divTkt;
    protected System.Web.UI.WebControls.Localize Localize1;
    protected System.Web.UI.WebControls.HyperLink HyperLink1;
    protected System.Web.UI.WebControls.Localize Localize2;
    protected System.Web.UI.HtmlControls.HtmlGenericControl addlinfo;
    protected System.Web.UI.WebControls.Localize Localize4;
    protected System.Web.UI.WebControls.Localize Localize3;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Redirect with true ends the request, so the ToString call on the next line only runs
        // when the session value exists.
        if (Session["loggedin"] == null) Response.Redirect("/",true);
        if (Session["loggedin"].ToString() != "true") Response.Redirect("/javascript.html", true);
        if (Session["email"] != null)
        {
            addlinfo.InnerHtml = GetGlobalResourceObject("contactinfo_new", "addlinfo_returning").ToString();
            // Returning visitors skip the database lookups and captcha setup below.
            return;
        }
        else
        {
            if (!Page.IsPostBack)
            {
                dbinterface db = new dbinterface();
		string sec;
		// An empty configured address hides the mail link instead of leaving it visible.
		if((sec = db.get_data("configuration","contactinfo","security","specified_email")) != string.Empty)
                {
                   HyperLink1.Visible=true;
                   HyperLink1.NavigateUrl = "mailto:" + sec;
                   HyperLink1.Text = sec;
                }
                else
                {
                HyperLink1.Visible=false;
                }
                string addl = db.get_data("configuration","contactinfo","info","text");
                // Stored newlines become HTML breaks because the text is inserted as markup.
                addl = addl.Replace("\n", "<br>");
                addlinfo.InnerHtml = addl;
                // The single & evaluates both Application lookups, so both keys must be set; the
                // captcha appears only when enabled and test mode is "0".
                if (Application["CaptchaOn"].ToString() == "1" & Application["test_mode"].ToString() == "0")
                {
                    Panel1.Visible = true;
                    string placeholder = GetGlobalResourceObject("contactinfo_new", "captcha_placeholder").ToString();
                    content.InnerHtml = @"<input type=""TEXT"" name=""ctl00$MainContent$captcha_result"" placeholder=""" + placeholder + @""" maxlength=""25"" autocomplete=""off"" name=""CaptchaInput"">";
                    content.InnerHtml+= @"&nbsp; &nbsp;&nbsp; &nbsp; <img src=""" + GetGlobalResourceObject("contactinfo_new", "captchar_src").ToString() + @"""/>";
                    header.InnerHtml = GetGlobalResourceObject("contactinfo_new", "captcha_heading").ToString();
                }
                // Postbacks never create this connection, so only the first load opens and closes
                // it.
                db.disconnect();
            }
        }
      }
}
}
