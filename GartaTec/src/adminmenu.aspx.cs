using MashToolsSharp;
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;

namespace GartaTec
{
    public partial class adminmenu : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both checks end the response through Redirect with true, so the code below runs only
            // for a session with a user and theme "1".
            if (Session["user"] == null) { Response.Redirect("/", true); }                                                                      //return to start
            if (Session["theme"] == null) { Response.Redirect("/login/", true); }                                                               //return to login
            else { if (Session["theme"].ToString() != "1") { Response.Redirect("/login/", true); } }                                            //redirect non-admins
            // The dropdowns are filled only on the first load. On a postback they come back from
            // view state, and filling them again would duplicate every item.
            if (Page.IsPostBack) { return; }                                                                                                    //no futher action on post
            dbinterface _dbi = new dbinterface();
            // The count is wrapped in a derived table named tempTable. The scalar result is
            // written straight into the span's inner HTML.
            spntktcnt.InnerHtml = _dbi.custom_query("select TicketCount from (select count(ticket_id) as TicketCount from " + dbinterface._tickets_tablename + ") as tempTable").ToString(); //ticket count
            populate_dropdown(ref _dbi);                                                                                                        //populate drop-downs
            _dbi.disconnect();                                                                                                                  //disconnect
            if (Session["adminnotick"] != null) { chkHidden.Checked = true; }                                                                   //if showing hidden tickets, check the box
        }

        protected void ddlServers_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddlServers.SelectedIndex == 0) { return; }                                                                                      //don't do anything with prompt
            Response.Redirect("adminmove.aspx?id=" + ddlServers.SelectedValue, true);                                                           //redirect to detailed editor
        }

        protected void ddlSdefs_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is the prompt. Choosing it clears the filter instead of storing the prompt's
            // value.
            if (ddlSdefs.SelectedIndex > 0) { Session["adminserverdef"] = ddlSdefs.SelectedValue; }                                             //update session
            else { Session["adminserverdef"] = null; }
            // Redirecting after the session write reloads the page as a fresh GET, so Page_Load
            // fills the lists again from the new session filters.
            Response.Redirect("adminmenu.aspx");                                                                                            //retain session across page reload
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
        }

        private void populate_dropdown(ref dbinterface _dbi)
        {
            Tools _tls = new Tools(); string _se = string.Empty;
            //populate prompts
            ddlServers.Items.Add(_var.no_selection);
            ddlSdefs.Items.Add(_var.no_selection);
            ddlUsers.Items.Add(_var.no_selection);
            ddlGS.Items.Add(_var.no_selection);
            //populate tabel
            string[] _s = _dbi.custom_multiquery("select " + dbinterface._s_pkColname + "," + dbinterface._s_snColname + ",serverip,porta from " + dbinterface._s_tableName + " where " + dbinterface._s_maintColname + "=0 order by " + dbinterface._s_snColname);
            // Each row from custom_multiquery is flattened into four consecutive strings: the key
            // at _l, the text passed to processVariables at _l+1, and the address and port shown in
            // brackets at _l+2 and _l+3.
            int _i = 4;
            for (int _l = 0; _l <= _s.GetUpperBound(0); _l = _l + _i)
            {
                _se = _tls.processVariables(_s[_l + 1], ref _dbi, _s[_l]);
                ddlServers.Items.Add(new ListItem(_se + " (" + _s[_l + 2] + ":" + _s[_l + 3] + ") - ID# " + _s[_l] + ")", _s[_l]));
            }
            //populate sdef
            string[] _q = _dbi.custom_multiquery("select " + dbinterface._sdef_pkColname + "," + dbinterface._sdef_snColName + " from " + dbinterface._sdef_tableName + " order by " + dbinterface._sdef_snColName);
            // Rows here are pairs of key then name, so the step of 2 must match the two selected
            // columns. If the query returns nothing, GetUpperBound gives -1 and no item is added.
            for (int _l = 0; _l <= _q.GetUpperBound(0); _l = _l + 2)
            {
                ddlSdefs.Items.Add(new ListItem(_q[_l + 1] + " (ID# " + _q[_l] + ")", _q[_l]));
            }
            //populate users
            string[] _uq = _dbi.custom_multiquery("select " + dbinterface._userTable_pkName + "," + dbinterface._userTable_usernameColname + " from " + dbinterface._userTable_name + " order by " + dbinterface._userTable_usernameColname);
            for (int _l = 0; _l <= _uq.GetUpperBound(0); _l = _l + 2)
            {
                ddlUsers.Items.Add(new ListItem(_uq[_l + 1] + " (ID# " + _uq[_l] + ")", _uq[_l]));
            }
            //set indexes
            ddlUsers.SelectedIndex = -1; ddlUsers.Enabled = true;
            ddlServers.SelectedIndex = -1;
            ddlSdefs.SelectedIndex = -1;
            ddlGS.SelectedIndex = -1;
            //default states
            ddlServers.Enabled = true;
            ddlSdefs.Enabled = true;
            ddlGS.Enabled = true;
            //set check for maintenance mode
            if (_tls.PanelIsInMaintMode(ref _dbi)) { chkMaint.Checked = true; } else { chkMaint.Checked = false; }
            // The route query also yields key and route pairs. The "(Clear Filters)" item is added
            // before the loop, so it always sits at index 1 just after the prompt.
            string[] _pq= _dbi.custom_multiquery("select " + dbinterface._gs_pkColname + "," + dbinterface._gs_routeColname + " from " + dbinterface._gs_tableName + " order by " + dbinterface._gs_routeColname);
            ddlGS.Items.Add(new ListItem("(Clear Filters)", _var.clearsearch));
            for (int _l = 0; _l <= _pq.GetUpperBound(0); _l = _l + 2)
            {
                ddlGS.Items.Add(new ListItem(_pq[_l+1], _pq[_l]));
            }
        }

        protected void ddlUsers_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddlUsers.SelectedIndex > 0) { Session["adminuser"] = ddlUsers.SelectedValue; }                                             //update session
            else { Session["adminuser"] = null; }
            Response.Redirect("adminmenu.aspx");
        }


        protected void CheckBox1_CheckedChanged(object sender, EventArgs e)
        {
            dbinterface _dbi = new dbinterface();
            Tools _tools = new Tools();
            // The admin flag is read again from the database instead of trusting the theme check.
            // If it is not _var.yes, the attempt is logged and nothing changes.
            if (_dbi.get_data(dbinterface._userTable_name, dbinterface._userTable_admincolname, dbinterface._userTable_pkName, Session[dbinterface._userTable_pkName].ToString())!= _var.yes) { _tools.Log(ref _dbi, _var.toggleMaintmode +"unauthorized access detected", string.Empty, string.Empty); _dbi.disconnect(); return; }
            int _r = System.Convert.ToInt16(chkMaint.Checked);
            if (_r == 0)
            {
                // Turning the mode off deletes the setting row keyed by the maintenance column
                // name. Turning it on inserts that row, so the row's presence is what records the
                // mode.
                _dbi.del_data(dbinterface._setting_table_name, dbinterface._setting_table_pkname, dbinterface._setting_mmcolname);
                // The Application value is set together with the database row so that other
                // requests see the change without querying.
                Application[dbinterface._setting_mmcolname] = false;
                _tools.Log(ref _dbi, _var.toggleMaintmode + "turned off maintenance mode", string.Empty, string.Empty);
            }
            else
            {
                _dbi.insert_data(dbinterface._setting_table_name, new string[] { dbinterface._setting_table_pkname, dbinterface._serverDef_colname }, new string[] { dbinterface._setting_mmcolname, _var.yes });
                Application[dbinterface._setting_mmcolname] = true;
                _tools.Log(ref _dbi, _var.toggleMaintmode + "turned on maintenance mode", string.Empty, string.Empty);
            }
            _dbi.disconnect();
        }

        protected void btnTiny_Click(object sender, EventArgs e)
        {
            // With no session value the first click turns the compact view on. Every later click
            // flips between yes and no.
            if (Session["adminmini"] == null) { Session["adminmini"] = _var.yes; } else 
            if (Session["adminmini"].ToString() == _var.yes) { Session["adminmini"] = _var.no; }
            else { Session["adminmini"] = _var.yes; }
            HttpCookie cookie = new HttpCookie("adminmini");
            cookie.Value = Session["adminmini"].ToString();
            // The cookie keeps the choice for a year, past the end of the session.
            cookie.Expires = DateTime.Now.AddDays(365);
            Response.Cookies.Add(cookie);
        }

        protected void ddlGS_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddlGS.SelectedIndex > 0) { Session["admings"] = ddlGS.SelectedValue; }                                             //update session
            else { Session["admings"] = null; }
            Response.Redirect("adminmenu.aspx");
        }

        protected void btnClearFilters_Click(object sender, EventArgs e)
        {
            // The filters are only cleared here. There is no redirect, so the dropdowns keep the
            // choices they already show until the next full load.
            Session["admings"] = null;
            Session["adminuser"] = null;
            Session["adminserverdef"] = null;
        }

        protected void chkHidden_CheckedChanged(object sender, EventArgs e)
        {
            if (chkHidden.Checked)
            {
                Session["adminnotick"] = _var.yes;
            }
            else 
            {
                Session.Remove("adminnotick");
            }
        }


    }
}
