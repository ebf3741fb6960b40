namespace GartaTec
{
    public partial class texturelist
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divList;
    }
}
