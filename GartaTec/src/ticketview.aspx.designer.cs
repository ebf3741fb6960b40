namespace GartaTec
{
    public partial class tickets
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl adminmode;
        protected global::System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
        protected global::System.Web.UI.WebControls.TextBox TextBox1;
        protected global::System.Web.UI.WebControls.Button btnShowAll;
        protected global::System.Web.UI.WebControls.Button btnNew2;
        protected global::System.Web.UI.WebControls.Button btnReply;
        protected global::System.Web.UI.WebControls.Button btnClose;
        protected global::System.Web.UI.WebControls.Button btnDel;
        protected global::System.Web.UI.WebControls.Button btnCancel;
    }
}
