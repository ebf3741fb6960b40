<%@ Page Language="C#" MasterPageFile="~/RENVENIX.master" Inherits="GartaTec.contactinfo_new" Title="Contact" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <h2><asp:Literal ID="Literal1" runat="server" Text="Contact" /></h2>
  <div id="divTkt" runat="server"><asp:Localize ID="Localize1" runat="server" Text="Write to support: " /><asp:HyperLink ID="HyperLink1" runat="server" /></div>
  <p><asp:Localize ID="Localize2" runat="server" Text="More information:" /></p>
  <div id="addlinfo" runat="server"></div>
  <asp:Panel ID="Panel1" runat="server" Visible="false">
    <h3 id="header" runat="server"></h3>
    <div id="content" runat="server"></div>
  </asp:Panel>
  <p><asp:Localize ID="Localize3" runat="server" Text="Or open a " /><a href="newticket.aspx"><asp:Localize ID="Localize4" runat="server" Text="support ticket" /></a>.</p>
</asp:Content>
