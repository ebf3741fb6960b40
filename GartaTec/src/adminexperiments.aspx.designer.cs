namespace GartaTec
{
    public partial class adminexperiments
    {
        protected global::System.Web.UI.WebControls.Button Button1;
    }
}
