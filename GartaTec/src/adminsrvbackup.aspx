<%@ Page Language="C#" MasterPageFile="~/RENVENIX.master" Inherits="GartaTec.adminsrvbackup" Title="Server backup" ValidateRequest="false" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <h2>Server backup</h2>
  <div id="lblError" runat="server"></div>
  <p><asp:DropDownList ID="ddlServers" runat="server" /> <asp:CheckBox ID="chkTemplate" runat="server" Text="As a template" AutoPostBack="true" OnCheckedChanged="chkTemplate_CheckedChanged" />
     <asp:Button ID="txtBackup" runat="server" Text="Back up" OnClick="txtBackup_Click" /></p>
  <p><asp:FileUpload ID="FileUpload1" runat="server" /> <asp:Button ID="btnRestore" runat="server" Text="Restore" OnClick="btnRestore_Click" /></p>
</asp:Content>
