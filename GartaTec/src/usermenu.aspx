<%@ Page Language="C#" MasterPageFile="~/RENVENIX.master" Inherits="GartaTec.usermenu" Title="My panel" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <h2><asp:Localize ID="Localize1" runat="server" Text="My panel" /></h2>
  <asp:Literal ID="Literal1" runat="server" Text="<ul><li><a href='newticket.aspx'>Open a support ticket</a></li><li><a href='ticketadmin.aspx'>My tickets</a></li><li><a href='contactinfo-new.aspx'>Contact</a></li><li><a href='tfa.aspx'>Two-factor sign-in</a></li></ul>" />
  <p><asp:Localize ID="Localize2" runat="server" Text="Choose what to do from the list or the bar above." /></p>
</asp:Content>
