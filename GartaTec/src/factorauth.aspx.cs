/*
 * Lets a logged-in admin turn two-factor authentication on or off for their own account, using the
 * users table's 2facode column keyed by Session["user_id"], where an empty value means disabled.
 * Enabling takes two requests. btnEnable_Click creates a secret and QR code and holds the secret
 * in Session["TEMPTFA"], and Button1_Click stores it only if the typed code verifies against it.
 * Page_Load runs before any click handler, so the status it shows is the stored value from before
 * the handler changes it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using TwoFactorAuthNet;
using TwoFactorAuthNet.Providers.Qr;


namespace GartaTec
{
    public partial class tfa : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            btnDisable.Attributes["onclick"] = @"return confirm('Are you sure?');";
            bool tfaEnabled = false;
            if (Session["adminlogin"] == null)
            {
                Response.Redirect("~/adminlogin.aspx",true);
            }
            // When Session["tfaforced"] is set, the page shows the resource message in view 2 and
            // stops before reading the database.
            if (Session["tfaforced"] != null)
            {
                divResult.InnerHtml = GetGlobalResourceObject("language","tfaisforce").ToString();
                divResult.Attributes["class"] = "alert alert-warning";
                MultiView1.ActiveViewIndex = 2;
                return;
            }
            
            dbinterface tDB = new dbinterface();
            string secret = tDB.get_data("users","2facode","user_id",Session["user_id"].ToString());
            tDB.disconnect();
            // Any non-empty stored secret counts as enabled, and btnDisable_Click turns it off by
            // writing an empty string.
            if (!string.IsNullOrEmpty(secret))
            {
                tfaEnabled = true;
            }

            if (!tfaEnabled)
            {
                divStatus.InnerHtml = "Disabled - <a href='tfa.aspx'>Enable 2FA</a>";
                btnEnable.Visible= true;
                btnDisable.Visible = false;
            }
            else
            {
                divStatus.InnerHtml = "Enabled - <a href='tfa.aspx'>Manage 2FA</a>";
                btnEnable.Visible = false;
                btnDisable.Visible = true;
            }

        }

        protected void btnEnable_Click(object sender, EventArgs e)
        {
            MultiView1.ActiveViewIndex = 1;
            var tfa = new TwoFactorAuth("RENVENIX");
            // The 160 argument sets the secret's length; the same secret is shown as text for
            // manual entry and is encoded in the QR image.
            var secret = tfa.CreateSecret(160);
            divSecret.InnerHtml= secret;
            string fullurl = this.Page.Request.Url.AbsoluteUri;
            int slash = fullurl.LastIndexOf("/");
            fullurl = fullurl.Substring(0, slash);
            if(Application["domain2fa"] != null && Application["domain2fa"].ToString() != String.Empty)
            {
                fullurl = Application["domain2fa"].ToString();
            }
            var qrCode = tfa.GetQrCodeImageAsDataUri(fullurl, secret);
            divQR.InnerHtml = "<img src='" + qrCode + "' />";
            // The secret lives only in session until it is verified, so an abandoned enrollment
            // leaves the stored secret unchanged.
            Session["TEMPTFA"] = secret;
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            var tfa = new TwoFactorAuth("RENVENIX");
            // Requires btnEnable_Click to have set Session["TEMPTFA"] earlier in this session;
            // calling ToString on a missing entry throws.
            var tfaResult = tfa.VerifyCode(Session["TEMPTFA"].ToString(), txtCode.Text);

            if (tfaResult)
            {
                dbinterface tDB = new dbinterface();
                // Only a verified secret is written, and it overwrites any previous one.
                tDB.update_data("users", "2facode", Session["TEMPTFA"].ToString(), "user_id", Session["user_id"].ToString());
                MultiView1.ActiveViewIndex = 2;
                tDB.disconnect();
            }
            else
            {
                MultiView1.ActiveViewIndex = 2;
                divResult.InnerHtml = "The code you entered is invalid, please try enabling two factor authentication again.";
                divResult.Attributes["class"] = "alert alert-warning";
            }
        }

        protected void btnDisable_Click(object sender, EventArgs e)
        {
            dbinterface tDB = new dbinterface();
            tDB.update_data("users", "2facode", string.Empty, "user_id", Session["user_id"].ToString());
            tDB.disconnect();
            divResult.InnerHtml = "Two factor authentication has been disabled on your account.";
            divResult.Attributes["class"] = "alert alert-success";
        }
    }
}
