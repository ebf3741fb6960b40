namespace GartaTec
{
    public partial class adminhdrftr
    {
        protected global::System.Web.UI.WebControls.DropDownList ddlThemes;
        protected global::System.Web.UI.WebControls.Button btnDefaultTheme;
        protected global::System.Web.UI.WebControls.Button btnApplyTheme;
        protected global::System.Web.UI.WebControls.Button btnPreview;
        protected global::System.Web.UI.WebControls.CheckBox chkThemes;
        protected global::System.Web.UI.WebControls.TextBox txtMenu;
        protected global::System.Web.UI.WebControls.TextBox txtHdr;
        protected global::System.Web.UI.WebControls.TextBox txtFtr;
        protected global::System.Web.UI.WebControls.TextBox txtLogin;
        protected global::System.Web.UI.WebControls.Button btnSave2;
    }
}
