<%@ Page Language="C#" MasterPageFile="~/RENVENIX.master" Inherits="GartaTec.admininstallerconfig" Title="Game configs" ValidateRequest="false" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <h2>Game configs</h2>
  <div id="lblError" runat="server"></div>
  <p><asp:DropDownList ID="ddlConfigs" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlConfigs_SelectedIndexChanged" /></p>
  <table>
    <tr><td>Name</td><td><asp:TextBox ID="txtName" runat="server" /></td></tr>
    <tr><td>Platform</td><td><asp:DropDownList ID="ddlPlatform" runat="server" /></td></tr>
    <tr><td>Template</td><td><asp:TextBox ID="txtTemplate" runat="server" /></td></tr>
    <tr><td>Game type</td><td><asp:DropDownList ID="ddlGT" runat="server" /></td></tr>
    <tr><td>Config files</td><td><asp:TextBox ID="txtCfgs" runat="server" TextMode="MultiLine" Rows="4" Columns="60" /></td></tr>
    <tr><td>Before install</td><td><asp:TextBox ID="txtPre" runat="server" TextMode="MultiLine" Rows="3" Columns="60" /></td></tr>
    <tr><td>After install</td><td><asp:TextBox ID="txtPost" runat="server" TextMode="MultiLine" Rows="3" Columns="60" /></td></tr>
    <tr><td>Delete</td><td><asp:TextBox ID="txtDel" runat="server" TextMode="MultiLine" Rows="3" Columns="60" /></td></tr>
    <tr><td>SteamCMD</td><td><asp:DropDownList ID="ddlSteamCMD" runat="server" /></td></tr>
    <tr><td>Cache</td><td><asp:TextBox ID="txtCache" runat="server" /></td></tr>
    <tr><td>Cache update program</td><td><asp:TextBox ID="txtUpdateCacheExe" runat="server" /></td></tr>
    <tr><td>Its arguments</td><td><asp:TextBox ID="txtUpdateCacheExeArgs" runat="server" /></td></tr>
    <tr><td>SteamCMD extras</td><td><asp:TextBox ID="txtSteamExtras" runat="server" /></td></tr>
    <tr><td>Steam user</td><td><asp:TextBox ID="txtSteamun" runat="server" /></td></tr>
    <tr><td>Steam password</td><td><asp:TextBox ID="txtSteampw" runat="server" /></td></tr>
    <tr><td>Notes</td><td><asp:TextBox ID="txtNotes" runat="server" TextMode="MultiLine" Rows="3" Columns="60" /></td></tr>
  </table>
  <asp:Button ID="BtnUpdate" runat="server" Text="Save" OnClick="BtnUpdate_Click" />
  <asp:Button ID="btnDel" runat="server" Text="Delete" OnClick="Button1_Click" />
  <asp:Button ID="btnExport" runat="server" Text="Export" OnClick="btnExport_Click" />
  <p><asp:TextBox ID="txtNew" runat="server" /> <asp:Button ID="Button2" runat="server" Text="Add" OnClick="Button2_Click" /></p>
  <p><asp:FileUpload ID="fileImport" runat="server" /> <asp:CheckBox ID="chkImportGT" runat="server" Text="Import the game type" /> <asp:Button ID="btnImport" runat="server" Text="Import" OnClick="btnImport_Click" /></p>
</asp:Content>
