<%@ Page Language="C#" MasterPageFile="~/RENVENIX.master" Inherits="GartaTec.admingrpnew" Title="Groups" ValidateRequest="false" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <h2>Groups</h2>
  <div id="lblError" runat="server"></div>
  <p><asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged" /></p>
  <p><asp:ListBox ID="ListBox1" runat="server" SelectionMode="Multiple" /></p>
  <p><asp:TextBox ID="TextBox2" runat="server" TextMode="MultiLine" Rows="4" Columns="60" /></p>
  <asp:Button ID="Button2" runat="server" Text="Save" OnClick="Button2_Click" />
  <asp:Button ID="Button1" runat="server" Text="Delete" OnClick="Button1_Click" />
  <p><asp:TextBox ID="TextBox1" runat="server" /> <asp:Button ID="Button3" runat="server" Text="Add" OnClick="Button3_Click" /></p>
</asp:Content>
