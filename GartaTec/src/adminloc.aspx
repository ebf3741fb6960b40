<%@ Page Language="C#" MasterPageFile="~/RENVENIX.master" Inherits="GartaTec.adminloc" Title="Locations" ValidateRequest="false" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <h2>Locations</h2>
  <p><asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged" />
     <asp:Button ID="Button1" runat="server" Text="Delete" OnClick="Button1_Click" /></p>
  <p><asp:TextBox ID="txtName" runat="server" /></p>
  <p><asp:ListBox ID="lstSdef" runat="server" SelectionMode="Multiple" /></p>
  <p><asp:TextBox ID="txtNote" runat="server" TextMode="MultiLine" Rows="4" Columns="60" /></p>
  <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
  <p><asp:TextBox ID="TextBox1" runat="server" /> <asp:Button ID="Button2" runat="server" Text="Add" OnClick="Button2_Click" /></p>
  <asp:Label ID="lblError" runat="server" />
</asp:Content>
