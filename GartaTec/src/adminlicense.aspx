<%@ Page Language="C#" MasterPageFile="~/RENVENIX.master" Inherits="GartaTec.adminlicense" Title="License" ValidateRequest="false" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <h2>License</h2>
  <div id="lictxt" runat="server"></div>
  <asp:Button ID="Button1" runat="server" Text="Accept" OnClick="Button1_Click" />
  <asp:Button ID="Button2" runat="server" Text="Decline" OnClick="Button2_Click" />
</asp:Content>
