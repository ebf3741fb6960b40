/*
 * Admin page that shows the newest 1200 lines of a log file. The folder root is read from the
 * database using a key from Application state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;


namespace GartaTec
{
    public partial class admininstallerlog : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // verify login
            if (Session[av.nj(1752604550)] == null) { Response.Redirect(av.nj(1752604554), true); return; }
            if (Session[av.nj(1752604568)] == null) { Response.Redirect(av.nj(1752566728), true); return; }
            if (Session[av.nj(1752604568)].ToString() != av.nj(1752604668)) { Response.Redirect(av.nj(1752566728), true); return; }
            dbinterface dbi = new dbinterface();
            // The scalar result is cast to string and used as the root for the log file name.
            string harddrive = (string)dbi.custom_query(av.nj(1752582449) + Application[av.nj(1752606048)].ToString());
            dbi.disconnect();
            string gamelogs = Path.Combine(harddrive, av.nj(1752582510));
            if (!File.Exists(gamelogs)) { divData.InnerText = av.nj(1752582522); return; }
            // Reverse buffers every line of the file before Take keeps the newest 1200, which end
            // up first.
            List<string> lines = File.ReadLines(gamelogs).Reverse().Take(1200).ToList();
            foreach (string line in lines)
            {
                divData.InnerHtml += line + av.nj(1752579739);
            }
            // The joined text goes through two string replacements and is written back as HTML.
            divData.InnerHtml = divData.InnerText.Replace(av.nj(1752611641), av.nj(1752582823)).Replace(av.nj(1752600739), av.nj(1752582826));
        }
    }
}
