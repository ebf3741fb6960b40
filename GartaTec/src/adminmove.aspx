<%@ Page Language="C#" MasterPageFile="~/RENVENIX.master" Inherits="GartaTec.adminmove" Title="Move a server" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <h2>Move a server</h2>
  <div id="lblError" runat="server"></div>
  <table>
    <tr><td>Server</td><td><asp:DropDownList ID="ddlServer" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlServer_SelectedIndexChanged" /></td></tr>
    <tr><td>New definition</td><td><asp:DropDownList ID="ddlNewSDef" runat="server" Enabled="false" AutoPostBack="true" OnSelectedIndexChanged="ddlNewSDef_SelectedIndexChanged" /></td></tr>
    <tr><td>Config</td><td><asp:DropDownList ID="ddlCfg" runat="server" Enabled="false" /></td></tr>
    <tr><td>Folder</td><td><asp:DropDownList ID="ddlFolder" runat="server"><asp:ListItem Value="0" Text="Server folder" /></asp:DropDownList></td></tr>
  </table>
  <asp:Button ID="btnInstall" runat="server" Text="Move" OnClick="btnInstall_Click" />
</asp:Content>
