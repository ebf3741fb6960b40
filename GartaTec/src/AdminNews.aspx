<%@ Page Language="C#" MasterPageFile="~/RENVENIX.master" Inherits="GartaTec.AdminNews" Title="News" ValidateRequest="false" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <h2>News</h2>
  <p><asp:DropDownList ID="ddlNews" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlNews_SelectedIndexChanged" /></p>
  <p><asp:TextBox ID="txtSubject" runat="server" Columns="60" /></p>
  <p><asp:TextBox ID="txtMessage" runat="server" TextMode="MultiLine" Rows="8" Columns="80" /></p>
  <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
  <asp:Button ID="btnDel" runat="server" Text="Delete" OnClick="btnDel_Click" />
  <asp:Button ID="Button3" runat="server" Text="Mail" OnClick="Button3_Click" />
  <p><asp:TextBox ID="TextBox1" runat="server" Columns="60" /> <asp:Button ID="btnNew" runat="server" Text="New" OnClick="btnNew_Click" /></p>
  <asp:Label ID="lblError" runat="server" />
</asp:Content>
