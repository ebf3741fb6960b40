<%@ Control Language="C#" Inherits="GartaTec.TicketTable" %>
<tr class="ticket-status-<%= nStatus %>">
  <td>#<%= tid %></td>
  <td><asp:LinkButton ID="lnkSubject" runat="server" OnClick="lnkSubject_Click" /></td>
  <td><asp:Literal ID="litStatus" runat="server" /></td>
  <td><asp:Literal ID="litDate" runat="server" /></td>
  <td><asp:Literal ID="litUser" runat="server" /></td>
</tr>
