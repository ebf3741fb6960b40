namespace GartaTec
{
    public partial class admininstallerlog
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divData;
    }
}
