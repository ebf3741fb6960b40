namespace GartaTec
{
    public partial class adminlicense
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lictxt;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.WebControls.Button Button2;
    }
}
