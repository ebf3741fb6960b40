using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GartaTec
{
    /// <summary>One row of the ticket list; clicking its subject raises OnClick with the ticket id.</summary>
    public class TicketTable : UserControl
    {
        public delegate void TicketTableClick(int tid);

        public event TicketTableClick OnClick;

        protected LinkButton lnkSubject;
        protected Literal litStatus;
        protected Literal litDate;
        protected Literal litUser;

        public int tid;
        public string Subject, Status, nStatus, Date, User;

        protected void Page_PreRender(object sender, EventArgs e)
        {
            lnkSubject.Text = Server.HtmlEncode(Subject);
            litStatus.Text = Server.HtmlEncode(Status);
            litDate.Text = Server.HtmlEncode(Date);
            litUser.Text = Server.HtmlEncode(User);
        }

        protected void lnkSubject_Click(object sender, EventArgs e)
        {
            if (OnClick != null) OnClick(tid);
        }
    }
}
