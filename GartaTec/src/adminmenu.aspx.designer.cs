namespace GartaTec
{
    public partial class adminmenu
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spntktcnt;
        protected global::System.Web.UI.WebControls.CheckBox chkMaint;
        protected global::System.Web.UI.WebControls.DropDownList ddlServers;
        protected global::System.Web.UI.WebControls.DropDownList ddlSdefs;
        protected global::System.Web.UI.WebControls.DropDownList ddlGS;
        protected global::System.Web.UI.WebControls.DropDownList ddlUsers;
        protected global::System.Web.UI.WebControls.Button btnClearFilters;
        protected global::System.Web.UI.WebControls.CheckBox chkHidden;
        protected global::System.Web.UI.WebControls.Button btnTiny;
    }
}
