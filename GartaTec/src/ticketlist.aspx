<%@ Page Language="C#" MasterPageFile="~/RENVENIX.master" Inherits="GartaTec.texturelist" Title="Textures" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <h2>Textures</h2>
  <div id="divList" runat="server"></div>
</asp:Content>
