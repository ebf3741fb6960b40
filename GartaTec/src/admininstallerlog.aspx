<%@ Page Language="C#" MasterPageFile="~/RENVENIX.master" Inherits="GartaTec.admininstallerlog" Title="Installer log" ValidateRequest="false" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <h2>Installer log</h2>
  <div id="divData" runat="server"></div>
</asp:Content>
