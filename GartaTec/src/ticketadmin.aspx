<%@ Page Language="C#" MasterPageFile="~/RENVENIX.master" Inherits="GartaTec.tickets" Title="Tickets" ValidateRequest="false" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <h2>Support tickets</h2>
  <div id="adminmode" runat="server"></div>
  <table class="tickets"><asp:PlaceHolder ID="PlaceHolder1" runat="server" /></table>
  <p><asp:TextBox ID="TextBox1" runat="server" TextMode="MultiLine" Rows="10" Columns="80" Visible="false" /></p>
  <asp:Button ID="btnShowAll" runat="server" Text="Show all" OnClick="Button1_Click" />
  <asp:Button ID="btnNew2" runat="server" Text="New ticket" OnClick="btnNew2_Click" />
  <asp:Button ID="btnReply" runat="server" Text="Reply" OnClick="Button3_Click" />
  <asp:Button ID="btnClose" runat="server" Text="Close" OnClick="btnClose_Click" />
  <asp:Button ID="btnDel" runat="server" Text="Delete" OnClick="Button5_Click" />
  <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click1" Visible="false" />
</asp:Content>
