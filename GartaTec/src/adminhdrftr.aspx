<%@ Page Language="C#" MasterPageFile="~/RENVENIX.master" Inherits="GartaTec.adminhdrftr" Title="Header and footer" ValidateRequest="false" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <h2>Header and footer</h2>
  <p><asp:DropDownList ID="ddlThemes" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlThemes_SelectedIndexChanged" />
     <asp:Button ID="btnPreview" runat="server" Text="Preview" OnClick="btnPreview_Click" />
     <asp:Button ID="btnApplyTheme" runat="server" Text="Apply" OnClick="btnApplyTheme_Click" />
     <asp:Button ID="btnDefaultTheme" runat="server" Text="Default" OnClick="btnDefaultTheme_Click" />
     <asp:CheckBox ID="chkThemes" runat="server" Text="Let users choose" AutoPostBack="true" OnCheckedChanged="chkThemes_CheckedChanged" /></p>
  <p>Menu<br /><asp:TextBox ID="txtMenu" runat="server" TextMode="MultiLine" Rows="4" Columns="80" /></p>
  <p>Header<br /><asp:TextBox ID="txtHdr" runat="server" TextMode="MultiLine" Rows="4" Columns="80" /></p>
  <p>Footer<br /><asp:TextBox ID="txtFtr" runat="server" TextMode="MultiLine" Rows="4" Columns="80" /></p>
  <p>Sign-in page<br /><asp:TextBox ID="txtLogin" runat="server" TextMode="MultiLine" Rows="4" Columns="80" /></p>
  <asp:Button ID="btnSave2" runat="server" Text="Save" OnClick="btnSave2_Click" />
</asp:Content>
