<%@ Page Language="C#" MasterPageFile="~/RENVENIX.master" Inherits="GartaTec.adminreport" Title="Reports" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <h2>Reports</h2>
  <p><asp:DropDownList ID="ddlReport" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlReport_SelectedIndexChanged" />
     <asp:Button ID="Button1" runat="server" Text="Refresh" OnClick="Button1_Click" /></p>
  <div id="div1" runat="server"></div>
</asp:Content>
