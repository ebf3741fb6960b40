namespace GartaTec
{
    public partial class admininstallerconfig
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblError;
        protected global::System.Web.UI.WebControls.DropDownList ddlConfigs;
        protected global::System.Web.UI.WebControls.TextBox txtName;
        protected global::System.Web.UI.WebControls.DropDownList ddlPlatform;
        protected global::System.Web.UI.WebControls.TextBox txtTemplate;
        protected global::System.Web.UI.WebControls.DropDownList ddlGT;
        protected global::System.Web.UI.WebControls.TextBox txtCfgs;
        protected global::System.Web.UI.WebControls.TextBox txtPre;
        protected global::System.Web.UI.WebControls.TextBox txtPost;
        protected global::System.Web.UI.WebControls.TextBox txtDel;
        protected global::System.Web.UI.WebControls.DropDownList ddlSteamCMD;
        protected global::System.Web.UI.WebControls.TextBox txtCache;
        protected global::System.Web.UI.WebControls.TextBox txtUpdateCacheExe;
        protected global::System.Web.UI.WebControls.TextBox txtUpdateCacheExeArgs;
        protected global::System.Web.UI.WebControls.TextBox txtSteamExtras;
        protected global::System.Web.UI.WebControls.TextBox txtSteamun;
        protected global::System.Web.UI.WebControls.TextBox txtSteampw;
        protected global::System.Web.UI.WebControls.TextBox txtNotes;
        protected global::System.Web.UI.WebControls.Button BtnUpdate;
        protected global::System.Web.UI.WebControls.Button btnDel;
        protected global::System.Web.UI.WebControls.Button btnExport;
        protected global::System.Web.UI.WebControls.TextBox txtNew;
        protected global::System.Web.UI.WebControls.Button Button2;
        protected global::System.Web.UI.WebControls.FileUpload fileImport;
        protected global::System.Web.UI.WebControls.Button btnImport;
        protected global::System.Web.UI.WebControls.CheckBox chkImportGT;
    }
}
