<%@ Page Language="C#" MasterPageFile="~/RENVENIX.master" Inherits="GartaTec.admininstaller1" Title="Install a server" ValidateRequest="false" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <h2>Install a server</h2>
  <div id="lblError" runat="server"></div>
  <table>
    <tr><td>User</td><td><asp:DropDownList ID="ddlUser" runat="server" /></td></tr>
    <tr><td>Slots</td><td><asp:TextBox ID="txtSlots" runat="server" /></td></tr>
    <tr><td>Location</td><td><asp:DropDownList ID="ddlLocation" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlLocation_SelectedIndexChanged" /></td></tr>
    <tr><td>Definition</td><td><asp:DropDownList ID="ddlSdef" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSdef_SelectedIndexChanged" /></td></tr>
    <tr><td>Config</td><td><asp:DropDownList ID="ddlConfigs" runat="server" /></td></tr>
    <tr><td>Folder</td><td><asp:DropDownList ID="ddlInstallLoc" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlInstallLoc_SelectedIndexChanged" /></td></tr>
  </table>
  <p><asp:CheckBox ID="chkStart" runat="server" Text="Start when done" /> <asp:CheckBox ID="chkEmail" runat="server" Text="Mail the owner" /></p>
  <asp:Button ID="btnNext" runat="server" Text="Install" OnClick="BtnUpdate_Click" />
  <asp:Button ID="btnFast" runat="server" Text="Install in the background" OnClick="btnFast_Click" />
  <h3>Install at a location</h3>
  <table>
    <tr><td>Location</td><td><asp:DropDownList ID="ddlLocationLoc" runat="server" /></td></tr>
    <tr><td>Windows installer</td><td><asp:DropDownList ID="ddlInstallerWin" runat="server" /></td></tr>
    <tr><td>Linux installer</td><td><asp:DropDownList ID="ddlInstallerLin" runat="server" /></td></tr>
    <tr><td>Folder</td><td><asp:DropDownList ID="ddlFastInstallLoc" runat="server" /></td></tr>
  </table>
  <asp:Button ID="btnBackgroundLoc" runat="server" Text="Install at the location" OnClick="btnBackgroundLoc_Click" />
  <p><asp:TextBox ID="txtLog" runat="server" TextMode="MultiLine" Rows="12" Columns="80" /></p>
</asp:Content>
