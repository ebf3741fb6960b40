namespace GartaTec
{
    public partial class admininstaller
    {
        protected global::System.Web.UI.WebControls.DropDownList ddlSdefid;
        protected global::System.Web.UI.WebControls.TextBox txtToolStatus;
    }
}
