namespace GartaTec
{
    public partial class NewTicket
    {
        protected global::System.Web.UI.WebControls.Localize Localize1;
        protected global::System.Web.UI.WebControls.TextBox txtSubject;
        protected global::System.Web.UI.WebControls.Localize Localize2;
        protected global::System.Web.UI.WebControls.DropDownList ddlServer;
        protected global::System.Web.UI.WebControls.Localize Localize3;
        protected global::System.Web.UI.WebControls.DropDownList ddlTroubleCats;
        protected global::System.Web.UI.WebControls.Localize Localize4;
        protected global::System.Web.UI.WebControls.TextBox txtMsg;
        protected global::System.Web.UI.WebControls.Localize Localize5;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblError;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
        protected global::System.Web.UI.WebControls.Button btnCancel;
    }
}
