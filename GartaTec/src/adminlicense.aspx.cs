/*
 * Page that shows fixed text and, when accepted, stores a setting. It upserts a database row and
 * mirrors the value into Application state before redirecting. Only the first session entry is
 * required here.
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
    public partial class adminlicense : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // verify login
            if (Session[av.nj(1752604550)] == null) { Response.Redirect(av.nj(1752566728), true); return; }
            // show data
            lictxt.InnerHtml = av.nj(1752582886);
            lictxt.InnerHtml += av.nj(1752582676);
            lictxt.InnerHtml += av.nj(1752583401);
        }

        protected void Button2_Click(object sender, EventArgs e)
        {
            Response.Redirect(av.nj(1752604554), true); return;
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            dbinterface dbi = new dbinterface();
            // This is an upsert: an existing row is updated, and otherwise a row is inserted with
            // the same key and value.
            string dex = dbi.get_data(av.nj(1752597706), av.nj(1752597725), av.nj(1752597546), av.nj(1752625405));
            if (dex != string.Empty) { dbi.update_data(av.nj(1752597706), av.nj(1752597725), av.nj(1752604668), av.nj(1752597546), av.nj(1752625405)); }
            else { dbi.insert_data(av.nj(1752597706), new string[] { av.nj(1752597546), av.nj(1752597725) }, new string[] { av.nj(1752625405), av.nj(1752604668) }); }
            dbi.disconnect();
            // Application state is shared by every session, so the new value applies at once
            // without a database read.
            Application[av.nj(1752625405)] = av.nj(1752604668);
            Response.Redirect(av.nj(1752604652), true); return;
        }

    }
}
