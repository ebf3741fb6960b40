/*
 * Lists every file in the ~/textures folder as a link, only for sessions whose adminlogin is "1";
 * other sessions are sent to the login page or the admin area.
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
    public partial class texturelist : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if(Session["adminlogin"] == null)
            {
                Response.Redirect("~/adminlogin.aspx",true);
            }
            // This line never sees a null value, because Redirect with endResponse true ends the
            // request.
            if(Session["adminlogin"].ToString() != "1")
            {
                Response.Redirect("~/adminarea.aspx",true);
            }

            string tempstr = String.Empty;
            string[] files = System.IO.Directory.GetFiles(MapPath("~/textures"));

            foreach (string file in files)
            {
                string fullname = System.IO.Path.GetFileName(file);
                tempstr += "<a href=\"textures/" + fullname + "\">" + fullname + "</a>" + "<br />";
            }
            divList.InnerHtml = tempstr;
        }
    }
}
