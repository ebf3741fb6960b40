<%@ Page Language="C#" MasterPageFile="~/RENVENIX.master" Inherits="GartaTec.tfa" Title="Two-factor sign-in" %>
<%@ Register TagPrefix="gt" Namespace="GartaTec" Assembly="GartaTec" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <h2>Two-factor sign-in</h2>
  <div id="divResult" runat="server"></div>
  <gt:MyMultiView ID="MultiView1" runat="server" ActiveViewIndex="0">
    <asp:View runat="server">
      <p>Status: <span id="divStatus" runat="server"></span></p>
      <asp:Button ID="btnEnable" runat="server" Text="Enable" OnClick="btnEnable_Click" />
      <asp:Button ID="btnDisable" runat="server" Text="Disable" OnClick="btnDisable_Click" />
    </asp:View>
    <asp:View runat="server">
      <p>Add this secret to your authenticator app, or scan the code:</p>
      <p><code id="divSecret" runat="server"></code></p>
      <div id="divQR" runat="server"></div>
      <p>Code from the app: <asp:TextBox ID="txtCode" runat="server" autocomplete="off" /> <asp:Button ID="Button1" runat="server" Text="Verify and save" OnClick="Button1_Click" /></p>
    </asp:View>
    <asp:View runat="server">
      <p><a href="tfa.aspx">Show the status</a></p>
    </asp:View>
  </gt:MyMultiView>
</asp:Content>
