using System;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MashToolsSharp;

namespace GartaTec
{
    public partial class adminmove : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["user"] == null) { Response.Redirect("/", true); }                                                                      //return to start
            if (Session["theme"] == null) { Response.Redirect("/login/", true); }                                                               //return to login
            else { if (Session["theme"].ToString() != "1") { Response.Redirect("/login/", true); } }                                            //redirect non-admins
            if (Page.IsPostBack) { return; }                                                                                                    //no futher action on post
            Tools _tools = new Tools();
            dbinterface _dbi = new dbinterface();
            // The prompt sits at index 0, and btnInstall_Click treats index 0 as no selection.
            ddlServer.Items.Add(_var.no_selection);
            foreach (string _st in _dbi.custom_multiquery("select _uni_pk from _global_variables order by _uni_sn"))
            {
                ddlServer.Items.Add(new ListItem(_tools.processVariables(_dbi.get_data("_global_variables", "_uni_nm", "_uni_pk", _st) + " (ID# " + _st + ") (" + _dbi.get_data("_global_variables", "_uni_lc", "_uni_pk", _st) + ")", ref _dbi, _st), _st));
            }
            _dbi.disconnect();
        }


        protected void ddlConfigs_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        protected void ddlLocation_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        protected void ddlSdef_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        protected void BtnUpdate_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// A true iserror gives the SuccessContainer style, and display only matters when iserror
        /// is false. Because of this, callers pass (true, false) for a shown result and (false,
        /// true) for a shown problem.
        /// </summary>
        private void doStatus (bool iserror, bool display, string text)
        {
            lblError.InnerText = text;
            if (iserror) { lblError.Attributes["class"] = "SuccessContainer"; } else 
                if (display) { lblError.Attributes["class"] = "ErrorContainer"; } else { lblError.Attributes["class"] = "Hide"; }
        }

        protected void btnFast_Click(object sender, EventArgs e)
        {

        }

        protected void btnBackgroundLoc_Click(object sender, EventArgs e)
        {

        }

        protected void ddlInstallLoc_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        protected void btnInstall_Click(object sender, EventArgs e)
        {
            int _serverpk;
            // Index 0 of each list is the "(Select)" prompt, so anything below 1 means the choice
            // is missing. The server key must also parse as an int, because it is joined into the
            // SQL below.
            if (ddlServer.SelectedIndex < 1 || ddlNewSDef.SelectedIndex < 1 || ddlCfg.SelectedIndex < 1 || !int.TryParse(ddlServer.SelectedValue, out _serverpk)) { doStatus(false, true, "Configuration options are incomplete, try again."); return; }
            // Only one install runs at a time, controlled by the application-wide "serverstatus"
            // value, which must equal "idle".
            if (Application["serverstatus"].ToString() != "idle") { doStatus(false, true, "A server installation is already in progress, try again."); return; }
            Tools _tools = new Tools();
            string _host = Request.Url.AbsoluteUri; bool _outcome = false;
            tools_installer _installer = new tools_installer();
            _installer._tool = new Tools();
            _installer._queue = new queue(System.Convert.ToInt32(Application["maxprocesses"]));
            _installer._backup = new serverbackup();
            string _newdrive = string.Empty;
            dbinterface _dbi = new dbinterface();
            string _s_pk = ddlServer.SelectedValue;
            string _s_def = ddlNewSDef.SelectedValue;
            // The call below reads the server's slots at index 2 and its owner at index 3.
            string[] _s = _dbi.custom_multiquery("select "+ dbinterface._s_ftpUsernameColname + "," + dbinterface._s_ftpPasswordColname + ",maxplayers,UserID from " + dbinterface._s_tableName+ " where " + dbinterface._s_pkColname + "=" + _serverpk);
            try { _outcome = _installer.installerWithThread(_s_def, ddlCfg.SelectedValue, _s[3], _s[2], false, false,_host, false, System.Convert.ToInt32(_s_pk), Application["maxprocesses"].ToString(), System.Convert.ToInt32(ddlFolder.SelectedValue), true); }
            catch (Exception ear) { _tools.Log(ref _dbi, "Failed to initialize installer: " + ear.Message+ear.StackTrace, string.Empty, string.Empty); }
            if (_outcome) { doStatus(true, false, "Installation has been launched."); } else { doStatus(false, true, "Failed to launch installer. " + _newdrive); }
            _dbi.disconnect();
        }

        protected void ddlServer_SelectedIndexChanged(object sender, EventArgs e)
        {
            lblError.InnerHtml = string.Empty; lblError.Attributes["class"] = string.Empty;
            if (ddlServer.SelectedIndex < 1) { return; }
            int _serverpk; if (!int.TryParse(ddlServer.SelectedValue, out _serverpk)) { return; }
            dbinterface _dbi = new dbinterface();
            // The server key goes into the SQL only after the TryParse above has checked it. The
            // returned s[0] is then used as the filter for the category query.
            string[]s=_dbi.custom_multiquery("select "+dbinterface._s_sdefColname+ "," + dbinterface._s_maintColname+ " from " + dbinterface._s_tableName+ " where " + dbinterface._s_pkColname+ "=" + _serverpk);
            string[] _cat = _dbi.custom_multiquery("select "+dbinterface._cat_pkColname + " from " + dbinterface._cat_tableName+ " where "+dbinterface._cat_sdefColname+ "=" + s[0]);
            ddlNewSDef.ClearSelection(); ddlNewSDef.Items.Clear();
            ddlNewSDef.Enabled = true;
            ddlNewSDef.Items.Add(_var.no_selection);
            foreach (string _i in _cat)
            {
                string[] _u = _dbi.custom_multiquery("select "+dbinterface._sdef_snColName+","+dbinterface._sdef_pkColname+ " from " + dbinterface._sdef_tableName+ " where " +dbinterface._sdef_pkColname + "=" + _i);
                // The item shows the name _u[0] and takes the key _u[1] as its value.
                ddlNewSDef.Items.Add(new ListItem(_u[0] + " (ID# " + _i + ")", _u[1]));
            }
            _dbi.disconnect();
            // When the prompt and a single type are the only items, that type is selected and the
            // config list is filled at once, saving the user a click.
            if (ddlNewSDef.Items.Count == 2) { ddlNewSDef.SelectedIndex = 1; ddlNewSDef_SelectedIndexChanged(sender, e); }
        }

        protected void ddlNewSDef_SelectedIndexChanged(object sender, EventArgs e)
        {
            lblError.InnerHtml = string.Empty; lblError.Attributes["class"] = string.Empty;
            if (ddlNewSDef.SelectedIndex < 1) { return; }
            int _serverpk; if (!int.TryParse(ddlServer.SelectedValue, out _serverpk)) { return; }
            ddlCfg.ClearSelection(); ddlCfg.Items.Clear();
            ddlCfg.Enabled = true;
            ddlCfg.Items.Add(_var.no_selection);
            dbinterface _dbi = new dbinterface();
            string[] _s = _dbi.custom_multiquery("select "+dbinterface._s_pkColname+ "," +dbinterface._s_sdefColname+ ",(select " + dbinterface._sdef_typeColName + " from " + dbinterface._sdef_tableName + " where " + dbinterface._sdef_pkColname + "=" + dbinterface._s_sdefColname + ")," + dbinterface._s_cfgColname+ " from " + dbinterface._s_tableName+ " where " +dbinterface._s_pkColname+ "=" + _serverpk);
            string _newdef = _dbi.get_data(dbinterface._sdef_tableName, dbinterface._sdef_typeColName, dbinterface._sdef_pkColname, ddlNewSDef.SelectedValue);
            // _newdef is concatenated inside quotes into the SQL, so the stored type value becomes
            // part of the query text.
            string[] _i = _dbi.custom_multiquery("select "+dbinterface._cfg_pkColname+ " from " + dbinterface._cfg_tableName+ " where "+dbinterface._cfg_sdefColname+ "=" + _s[1] + " and " +dbinterface._cfg_typeColname+ "='" + _newdef + "' order by " + dbinterface._cfg_snColname);
            foreach (string _x in _i)
            {
                string[] _c = _dbi.custom_multiquery("select " + dbinterface._cfg_pkColname + "," + dbinterface._cfg_snColname+ " from " + dbinterface._cfg_tableName+ " where " + dbinterface._cfg_pkColname+ "=" + _x);
                ddlCfg.Items.Add(new ListItem(_c[1] + " (ID# " + _x + ")", _c[0]));
            }
            _dbi.disconnect();
            // The server's current config is preselected only when the new type matches the
            // current one and that config is in the list. Index 0 is the prompt, which is why the
            // check is for more than 0.
            if (_newdef == _s[2])
            { if (ddlCfg.Items.IndexOf(ddlCfg.Items.FindByValue(_s[3])) > 0) { ddlCfg.Items.FindByValue(_s[3]).Selected = true; } }
            // If only one config follows the prompt and nothing is selected yet, that config is
            // picked automatically.
            if (ddlCfg.Items.Count == 2 && ddlCfg.SelectedIndex == 0) { ddlCfg.SelectedIndex = 1; }
        }
    }
}
