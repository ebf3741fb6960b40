<%@ Application Language="C#" %>
<script runat="server">
    void Application_Start(object sender, EventArgs e)
    {
        GartaTec.dbinterface db = new GartaTec.dbinterface();
        new GartaTec.Tools().setApplicaitonSettings(ref db);
        db.disconnect();
    }
</script>
