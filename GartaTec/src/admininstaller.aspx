<%@ Page Language="C#" MasterPageFile="~/RENVENIX.master" Inherits="GartaTec.admininstaller" Title="Installer tools" ValidateRequest="false" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <h2>Installer tools</h2>
  <p><asp:DropDownList ID="ddlSdefid" runat="server" /> <asp:Button ID="Button1" runat="server" Text="Check tools" OnClick="Button1_Click" /></p>
  <asp:TextBox ID="txtToolStatus" runat="server" TextMode="MultiLine" Rows="10" Columns="80" />
</asp:Content>
