<%@ Page Language="C#" MasterPageFile="~/RENVENIX.master" Inherits="GartaTec._Default" Title="Sign in" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <asp:Panel ID="pnlLogin" runat="server" DefaultButton="btnLogin">
    <h2>Sign in</h2>
    <asp:Literal ID="litMsg" runat="server" />
    <p><label>User name<br /><asp:TextBox ID="txtUser" runat="server" /></label></p>
    <p><label>Password<br /><asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></label></p>
    <p><label>Two-factor code (if enabled)<br /><asp:TextBox ID="txtCode" runat="server" autocomplete="off" /></label></p>
    <asp:Button ID="btnLogin" runat="server" Text="Sign in" OnClick="btnLogin_Click" />
  </asp:Panel>
  <asp:Panel ID="pnlSignedIn" runat="server">
    <p>Signed in as <asp:Literal ID="litUser" runat="server" />.</p>
    <asp:Button ID="btnLogout" runat="server" Text="Sign out" OnClick="btnLogout_Click" />
  </asp:Panel>
</asp:Content>
