/*
 * Code-behind for a page that needs a signed-in session: requests with no "user" value in the
 * session are redirected to /Default.aspx, which ends the response.
 */
namespace GartaTec
{
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class usermenu : Page
    {
        protected Localize Localize1;
        protected Literal Literal1;
        protected Localize Localize2;

        public usermenu()
        {
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (this.Session["user"] == null)
                this.Response.Redirect("/Default.aspx", true);
        }
    }
}
