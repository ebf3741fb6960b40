<%@ Page Language="C#" MasterPageFile="~/RENVENIX.master" Inherits="GartaTec.adminmenu" Title="Admin" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <h2>Admin menu</h2>
  <p>Open tickets: <span id="spntktcnt" runat="server"></span> &middot; <a href="ticketadmin.aspx">Tickets</a> &middot; <a href="adminreport.aspx">Reports</a> &middot; <a href="adminsql.aspx">SQL</a></p>
  <p><asp:CheckBox ID="chkMaint" runat="server" Text="Maintenance mode" AutoPostBack="true" OnCheckedChanged="CheckBox1_CheckedChanged" /></p>
  <table>
    <tr><td>Server</td><td><asp:DropDownList ID="ddlServers" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlServers_SelectedIndexChanged" /></td></tr>
    <tr><td>Server definition</td><td><asp:DropDownList ID="ddlSdefs" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSdefs_SelectedIndexChanged" /></td></tr>
    <tr><td>Game service</td><td><asp:DropDownList ID="ddlGS" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlGS_SelectedIndexChanged" /></td></tr>
    <tr><td>User</td><td><asp:DropDownList ID="ddlUsers" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlUsers_SelectedIndexChanged" /></td></tr>
  </table>
  <p>
    <asp:Button ID="btnClearFilters" runat="server" Text="Clear filters" OnClick="btnClearFilters_Click" />
    <asp:CheckBox ID="chkHidden" runat="server" Text="Show hidden tickets" AutoPostBack="true" OnCheckedChanged="chkHidden_CheckedChanged" />
    <asp:Button ID="btnTiny" runat="server" Text="Compact view" OnClick="btnTiny_Click" />
  </p>
</asp:Content>
