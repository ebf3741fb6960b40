namespace GartaTec
{
    public partial class tfa
    {
        protected global::GartaTec.MyMultiView MultiView1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divStatus;
        protected global::System.Web.UI.WebControls.Button btnEnable;
        protected global::System.Web.UI.WebControls.Button btnDisable;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divSecret;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divQR;
        protected global::System.Web.UI.WebControls.TextBox txtCode;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divResult;
    }
}
