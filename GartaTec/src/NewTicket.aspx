<%@ Page Language="C#" MasterPageFile="~/RENVENIX.master" Inherits="GartaTec.NewTicket" Title="New ticket" ValidateRequest="false" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <h2>New support ticket</h2>
  <p><asp:Localize ID="Localize1" runat="server" Text="Subject" /><br /><asp:TextBox ID="txtSubject" runat="server" Columns="60" /></p>
  <p><asp:Localize ID="Localize2" runat="server" Text="Server" /><br /><asp:DropDownList ID="ddlServer" runat="server" /></p>
  <p><asp:Localize ID="Localize3" runat="server" Text="Category" /><br /><asp:DropDownList ID="ddlTroubleCats" runat="server" /></p>
  <p><asp:Localize ID="Localize4" runat="server" Text="Message" /><br /><asp:TextBox ID="txtMsg" runat="server" TextMode="MultiLine" Rows="10" Columns="80" /></p>
  <p><asp:Localize ID="Localize5" runat="server" Text="Support answers by mail." /></p>
  <div id="lblError" runat="server"></div>
  <asp:Button ID="btnSubmit" runat="server" Text="Send" OnClick="btnSubmit_Click" />
  <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" />
</asp:Content>
