namespace GartaTec
{
    public partial class adminmove
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblError;
        protected global::System.Web.UI.WebControls.DropDownList ddlServer;
        protected global::System.Web.UI.WebControls.DropDownList ddlNewSDef;
        protected global::System.Web.UI.WebControls.DropDownList ddlCfg;
        protected global::System.Web.UI.WebControls.DropDownList ddlFolder;
        protected global::System.Web.UI.WebControls.Button btnInstall;
    }
}
