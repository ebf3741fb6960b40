<%@ Page Language="C#" MasterPageFile="~/RENVENIX.master" Inherits="GartaTec.adminsql" Title="SQL" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <h2>Custom SQL</h2>
  <asp:TextBox ID="TextBox1" runat="server" TextMode="MultiLine" Rows="6" Columns="80" />
  <p><asp:Button ID="Button1" runat="server" Text="Run" OnClick="Button1_Click" /></p>
  <div id="sqlout" runat="server"></div>
</asp:Content>
