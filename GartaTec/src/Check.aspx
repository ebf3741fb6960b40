<%@ Page Language="C#" MasterPageFile="~/RENVENIX.master" Inherits="GartaTec.Check" Title="Check" ValidateRequest="false" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <h2>Check</h2>
  <span id="spnInfo" runat="server"></span>
</asp:Content>
