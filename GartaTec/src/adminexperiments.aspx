<%@ Page Language="C#" MasterPageFile="~/RENVENIX.master" Inherits="GartaTec.adminexperiments" Title="Experiments" ValidateRequest="false" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <h2>Experiments</h2>
  <asp:Button ID="Button1" runat="server" Text="Run" OnClick="Button1_Click" />
</asp:Content>
