using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GartaTec
{
    public partial class adminexperiments : System.Web.UI.Page
    {
        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Without any value under this session key the visitor counts as not signed in and is
            // sent away before anything else runs; the redirect ends the response, so the return
            // only guards against later code running.
            if (Session[av.nj(1752604550)] == null)
            {
                Response.Redirect(av.nj(1752604554), true);
                return;
            }


            // A signed-in session must also carry the role key, and only a value equal to the
            // expected one lets the page render.
            if (Session[av.nj(1752604568)] == null)
            {
                Response.Redirect(av.nj(1752566728), true);
                return;
            }


            if (Session[av.nj(1752604568)].ToString() != av.nj(1752604668))
            {
                Response.Redirect(av.nj(1752566728), true);
                return;
            }

        }

        /// <summary>
        /// Handles the Click event of the Button1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected void Button1_Click(object sender, EventArgs e)
        {
            // Sets the experiments flag for this session only; it lasts until the session ends and
            // is never cleared here.
            Session[av.nj(1752572516)] = 1;
        }




    }
}
