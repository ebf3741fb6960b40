/*
 * Admin web page that gathers a user, a game config, a location, a server definition, an install
 * location and a slot count, then starts a server install through tools_installer. Page_Load
 * redirects unless two session values are present and one of them matches a fixed value, then on
 * first load fills the user, config, installer and location lists from dbinterface queries.
 * Choosing a config refills ddlLocation, choosing a location refills ddlSdef, and choosing a sdef
 * refills ddlInstallLoc. Three buttons run the install: synchronously, through
 * installerWithThread, or through installerWithThreadLoc. Each button first checks an
 * application-level value and reports the outcome through UpdateError and txtLog.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WebSocketSharp;

namespace GartaTec
{
    public class admininstaller1 : System.Web.UI.Page
    {
        /// <summary>
        /// Status label. UpdateError sets its text and one attribute, and the selection handlers
        /// clear both.
        /// </summary>
        protected HtmlGenericControl lblError;
        protected DropDownList ddlUser;
        protected TextBox txtSlots;
        protected CheckBox chkStart;
        protected CheckBox chkEmail;
        protected DropDownList ddlConfigs;
        protected DropDownList ddlLocation;
        protected DropDownList ddlSdef;
        /// <summary>
        /// Its item values are numeric strings that the install buttons pass through
        /// Convert.ToInt32.
        /// </summary>
        protected DropDownList ddlInstallLoc;
        protected Button btnNext;
        protected Button btnFast;
        protected DropDownList ddlLocationLoc;
        protected DropDownList ddlInstallerWin;
        protected DropDownList ddlInstallerLin;
        /// <summary>
        /// Only btnBackgroundLoc_Click reads it, converting its SelectedValue to an int.
        /// </summary>
        protected DropDownList ddlFastInstallLoc;
        protected Button btnBackgroundLoc;
        protected TextBox txtLog;

        protected void Page_Load(object sender, EventArgs e)
        {
            // These checks run before the postback return, so every request is gated.
            // Response.Redirect with true ends the response, so nothing after a failed check runs.
            if (Session[av.nj(1752604550)] == null)
            {
                Response.Redirect(av.nj(1752604554), true);
            }
            if (Session[av.nj(1752604568)] == null)
            {
                Response.Redirect(av.nj(1752566728), true);
            }
            if (Session[av.nj(1752604568)].ToString() != av.nj(1752604668))
            {
                Response.Redirect(av.nj(1752566728), true);
            }
            // The lists are filled only on first load; on postbacks their items and selections
            // come back from view state.
            if (this.Page.IsPostBack)
            {
                return;
            }
            // The same connection is passed by ref into UpdateDropDowns and is reused for the user
            // queries before it is disconnected.
            dbinterface db = new dbinterface();
            UpdateDropDowns(ref db);
            // A placeholder at index 0, which is why every handler treats SelectedIndex < 1 as
            // "nothing chosen".
            ddlUser.Items.Add(av.nj(1752585570));
            // Each element is one user id. The label for each id comes from a separate get_data
            // lookup, so there is one extra query per user.
            string[] userIDs = db.custom_multiquery(av.nj(1752585597));
            foreach (string userID in userIDs)
            {
                ddlUser.Items.Add(new ListItem(db.get_data(av.nj(1752607064), av.nj(1752597883), av.nj(1752597731), userID), userID));
            }
            // Preselects the first real user rather than the placeholder.
            ddlUser.SelectedIndex = 1;
            db.disconnect();
        }

        /// <summary>
        /// Lists are cleared before filling so repeated calls don't duplicate items.
        /// </summary>
        private void UpdateDropDowns(ref dbinterface db)
        {
            ddlConfigs.Items.Clear();
            ddlInstallerLin.Items.Clear();
            ddlInstallerWin.Items.Clear();
            ddlConfigs.Items.Add(av.nj(1752585858));
            ddlInstallerWin.Items.Add(av.nj(1752585858));
            ddlInstallerLin.Items.Add(av.nj(1752585858));
            // These queries return flat arrays of value/label pairs. For example,
            // {"7","A","9","B"} yields items A=7 and B=9.
            string[] gameCfgs = db.custom_multiquery(av.nj(1752585958));
            string[] gameInstWin = db.custom_multiquery(av.nj(1752585939));
            string[] gameInstLin = db.custom_multiquery(av.nj(1752585754));
            // GetUpperBound(0) is Length-1 and i steps by 2, so an empty result (bound -1) adds
            // nothing.
            for (int i = 0; i <= gameCfgs.GetUpperBound(0); i += 2)
            {
                ddlConfigs.Items.Add(new ListItem(gameCfgs[i + 1], gameCfgs[i]));
            }
            for (int i = 0; i <= gameInstWin.GetUpperBound(0); i += 2)
            {
                ddlInstallerWin.Items.Add(new ListItem(gameInstWin[i + 1], gameInstWin[i]));
            }
            for (int i = 0; i <= gameInstLin.GetUpperBound(0); i += 2)
            {
                ddlInstallerLin.Items.Add(new ListItem(gameInstLin[i + 1], gameInstLin[i]));
            }
            ddlLocationLoc.Items.Clear();
            ddlLocationLoc.Items.Add(av.nj(1752586146));
            // Returns one location id per element. Each id is then queried alone, and its result
            // is read as [value, label].
            string[] locIDs = db.custom_multiquery(av.nj(1752586169));
            foreach (string locID in locIDs)
            {
                string[] tempHolder = db.custom_multiquery(av.nj(1752586219) + locID);
                // Label, Value
                ddlLocationLoc.Items.Add(new ListItem(tempHolder[1], tempHolder[0]));
            }
        }

        /// <summary>
        /// First link of the cascade: config, then location, then sdef, then install location.
        /// </summary>
        protected void ddlConfigs_SelectedIndexChanged(Object sender, EventArgs e)
        {
            lblError.InnerHtml = string.Empty;
            lblError.Attributes[av.nj(1752613461)] = string.Empty;
            // With the placeholder selected, only the message is cleared and the dependent lists
            // keep their old items.
            if (ddlConfigs.SelectedIndex < 1) return;
            dbinterface db = new dbinterface();
            string[] data = db.custom_multiquery(av.nj(1752586204) + ddlConfigs.SelectedValue);
            // The third column of the config row, data[2], filters which locations are usable.
            string[] UsableLocs = db.custom_multiquery(av.nj(1752586049) + data[2] + av.nj(1752586480));
            ddlLocation.Items.Clear();
            ddlLocation.ClearSelection();
            // With no usable locations the list is disabled and shows one message item at index 0,
            // so later checks fail.
            if (UsableLocs.Length != 0)
            {
                ddlLocation.Enabled = true;
                ddlLocation.Items.Add(av.nj(1752586146));
                foreach (string locID in UsableLocs)
                {
                    string[] tempHolder = db.custom_multiquery(av.nj(1752586219) + locID);
                    // Label, Value
                    ddlLocation.Items.Add(new ListItem(tempHolder[1], tempHolder[0]));
                }
            }
            else
            {
                ddlLocation.Enabled = false;
                ddlLocation.Items.Add(av.nj(1752586295));
            }
            db.disconnect();
            // A count of 2 means the placeholder plus exactly one real location. Setting
            // SelectedIndex in code raises no event, so the handler is called directly to continue
            // the cascade.
            if (ddlLocation.Items.Count == 2)
            {
                ddlLocation.SelectedIndex = 1;
                ddlLocation_SelectedIndexChanged(sender, e);
            }
        }

        protected void ddlLocation_SelectedIndexChanged(object sender, EventArgs e)
        {
            lblError.InnerHtml = string.Empty;
            lblError.Attributes[av.nj(1752613461)] = string.Empty;
            if (ddlLocation.SelectedIndex < 1) return;
            dbinterface db = new dbinterface();
            // The config row is queried again to get data[2]; nothing from
            // ddlConfigs_SelectedIndexChanged is kept between requests.
            string[] data = db.custom_multiquery(av.nj(1752586204) + ddlConfigs.SelectedValue);
            // Server definitions are filtered by both the config's data[2] and the chosen location
            // value.
            string[] UsableSdef = db.custom_multiquery(av.nj(1752586342) + data[2] + av.nj(1752586747) + ddlLocation.SelectedValue);
            ddlSdef.ClearSelection();
            ddlSdef.Items.Clear();
            ddlSdef.Enabled = true;
            ddlSdef.Items.Add(av.nj(1752586696));
            foreach (string sdefID in UsableSdef)
            {
                string[] tempHolder = db.custom_multiquery(av.nj(1752586536) + sdefID);
                // Label, Value
                ddlSdef.Items.Add(new ListItem(tempHolder[1], tempHolder[0]));
            }
            db.disconnect();
            // Same auto-select as for locations: a single real sdef is chosen and the next step
            // runs at once.
            if (ddlSdef.Items.Count == 2)
            {
                ddlSdef.SelectedIndex = 1;
                ddlSdef_SelectedIndexChanged(sender, e);
            }
        }

        protected void ddlSdef_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Unlike the other selection handlers, this one leaves the status label untouched.
            if (ddlSdef.SelectedIndex < 1) return;
            dbinterface db = new dbinterface();
            string[] data = db.custom_multiquery(av.nj(1752586521) + ddlSdef.SelectedValue);
            db.disconnect();
            ddlInstallLoc.Items.Clear();
            // The first option is always offered and selected at the end. The second is added only
            // when the sdef row's first column is non-empty.
            ddlInstallLoc.Items.Add(new ListItem(av.nj(1752586570), av.nj(1752609621)));
            if (!string.IsNullOrEmpty(data[0]))
            {
                ddlInstallLoc.Items.Add(new ListItem(av.nj(1752586588), av.nj(1752604668)));
            }
            ddlInstallLoc.Enabled = true;
            ddlInstallLoc.SelectedIndex = 0;
        }

        protected void BtnUpdate_Click(object sender, EventArgs e)
        {
            txtLog.Text = string.Empty;
            // IsNullOrEmpty here is the string extension from WebSocketSharp, which is why that
            // namespace is imported.
            if (ddlConfigs.SelectedIndex < 1 || ddlUser.SelectedIndex < 1 || ddlLocation.SelectedIndex < 1
                || ddlSdef.SelectedIndex < 1 || txtSlots.Text.IsNullOrEmpty())
            {
                UpdateError(false, true, av.nj(1752586924));
                return;
            }
            // The install is refused unless this application-level value equals the expected
            // constant.
            if (Application[av.nj(1752598266)].ToString() != av.nj(1752598261))
            {
                UpdateError(false, true, av.nj(1752586815));
                return;
            }
            // The inputs are locked while the synchronous install runs within this request.
            ddlConfigs.Enabled = false;
            ddlUser.Enabled = false;
            ddlLocation.Enabled = false;
            ddlSdef.Enabled = false;
            txtSlots.Enabled = false;
            Tools tool = new Tools();
            dbinterface db = new dbinterface();
            tools_installer ti = new tools_installer();
            tool.Log(av.nj(1752586849) + ddlConfigs.SelectedValue + av.nj(1752586833) + ddlSdef.SelectedValue + av.nj(1752587182)
                + ddlUser.SelectedValue + av.nj(1752587197) + txtSlots.Text, string.Empty, string.Empty);
            bool good = false;
            // ScriptTimeout is in seconds, so 7200 is two hours.
            Server.ScriptTimeout = 7200; // 2 Hours, we will never get this high, just keep window open
            try
            {
                // installer uses the shared connection and writes its progress into ti.log. An
                // exception leaves good false.
                good = ti.installer(ref db, ddlSdef.SelectedValue, ddlConfigs.SelectedValue, ddlUser.SelectedValue, txtSlots.Text,
                    false, 0, Application[av.nj(1752606048)].ToString(), Convert.ToInt32(ddlInstallLoc.SelectedValue), false);
            }
            catch (Exception ex)
            {
                // The stored log includes everything ti.log had gathered before the failure. The
                // message is then appended to ti.log so txtLog shows it too.
                tool.Log(ref db, av.nj(1752587157) + ex.Message + ex.StackTrace + av.nj(1752587252)
                    + ti.log, string.Empty, string.Empty);
                ti.log += av.nj(1752587209) + ex.Message + av.nj(1752587063);
            }
            txtLog.Text = ti.log;
            // Starting and emailing both use ti.publicNewSrvID, which installer sets. They share
            // sret and the open connection.
            if (good)
            {
                string sret = string.Empty;
                tool.Log(av.nj(1752587029) + good.ToString(), string.Empty, string.Empty);
                if (chkStart.Checked)
                {
                    tool.startsrvr(ti.publicNewSrvID, ddlUser.SelectedValue, av.nj(1752609621), ref sret, ref db);
                }
                if (chkEmail.Checked)
                {
                    string webpage = Request.Url.AbsoluteUri;
                    string[] tempA = db.custom_multiquery(av.nj(1752617161) + ti.publicNewSrvID.ToString());
                    // The first two columns of the new server's row become the last two arguments
                    // of newServerEmail.
                    tool.newServerEmail(ref db, ref sret, Convert.ToInt32(ddlUser.SelectedValue), ti.publicNewSrvID, webpage, tempA[0], tempA[1]);
                }
                UpdateError(true, false, av.nj(1752587079));
            }
            else
            {
                tool.Log(av.nj(1752587029) + good.ToString() + av.nj(1752597898) + ti.log, string.Empty, string.Empty);
                UpdateError(false, true, av.nj(1752587455));
            }
            // Disconnected only after start and email, because both reuse this connection.
            db.disconnect();
        }

        /// <summary>
        /// good takes precedence over bad. When both are false, a third attribute value is used.
        /// </summary>
        private void UpdateError(bool good, bool bad, string msg)
        {
            lblError.InnerText = msg;
            if (good)
            {
                lblError.Attributes[av.nj(1752613461)] = av.nj(1752597199);
            }
            else if (bad)
            {
                lblError.Attributes[av.nj(1752613461)] = av.nj(1752596998);
            }
            else
            {
                lblError.Attributes[av.nj(1752613461)] = av.nj(1752567641);
            }
        }

        /// <summary>
        /// Same validation as BtnUpdate_Click, but nothing is locked and no connection is opened
        /// here. The installer gets its own Tools, queue and serverbackup, and the start and email
        /// flags are passed into installerWithThread instead of being handled here.
        /// </summary>
        protected void btnFast_Click(object sender, EventArgs e)
        {
            txtLog.Text = string.Empty;
            if (ddlConfigs.SelectedIndex < 1 || ddlUser.SelectedIndex < 1 || ddlLocation.SelectedIndex < 1
                || ddlSdef.SelectedIndex < 1 || txtSlots.Text.IsNullOrEmpty())
            {
                UpdateError(false, true, av.nj(1752586924));
                return;
            }
            if (Application[av.nj(1752598266)].ToString() != av.nj(1752598261))
            {
                UpdateError(false, true, av.nj(1752586815));
                return;
            }
            Tools tool = new Tools();
            string SelfLocation = Request.Url.AbsoluteUri;
            tools_installer ti = new tools_installer();
            ti._tool = new Tools();
            // The same application value is converted to an int for the queue and also passed as a
            // string to the installer.
            ti._queue = new queue(Convert.ToInt32(Application[av.nj(1752606048)]));
            ti._backup = new serverbackup();
            tool.Log(av.nj(1752587498) + ddlConfigs.SelectedValue + av.nj(1752586833) + ddlSdef.SelectedValue + av.nj(1752587182)
                + ddlUser.SelectedValue + av.nj(1752587197) + txtSlots.Text, string.Empty, string.Empty);
            if (ti.installerWithThread(ddlSdef.SelectedValue, ddlConfigs.SelectedValue, ddlUser.SelectedValue, txtSlots.Text,
                chkStart.Checked, chkEmail.Checked, SelfLocation, false, 0, Application[av.nj(1752606048)].ToString(), Convert.ToInt32(ddlInstallLoc.SelectedValue), false))
            {
                UpdateError(true, false, av.nj(1752587311));
                // publicNewSrvID is read after installerWithThread returns and is shown to the
                // admin.
                txtLog.Text = av.nj(1752587373) + ti.publicNewSrvID.ToString();
            }
            else
            {
                UpdateError(false, true, av.nj(1752587681));
                txtLog.Text = av.nj(1752587744);
            }            
        }

        /// <summary>
        /// The location-wide install requires a location, a user, a slot count and both Linux and
        /// Windows installers; config and sdef are not checked.
        /// </summary>
        protected void btnBackgroundLoc_Click(object sender, EventArgs e)
        {
            txtLog.Text = string.Empty;
            if (ddlLocationLoc.SelectedIndex < 1 || ddlUser.SelectedIndex < 1 || txtSlots.Text.IsNullOrEmpty()
                || ddlInstallerLin.SelectedIndex < 1 || ddlInstallerWin.SelectedIndex < 1)
            {
                UpdateError(false, true, av.nj(1752587564));
                return;
            }
            if (Application[av.nj(1752598266)].ToString() != av.nj(1752598261))
            {
                UpdateError(false, true, av.nj(1752586815));
                return;
            }
            Tools tool = new Tools();
            string SelfLocation = Request.Url.AbsoluteUri;
            bool good = false;
            tools_installer ti = new tools_installer();
            ti._tool = new Tools();
            ti._queue = new queue(Convert.ToInt32(Application[av.nj(1752606048)]));
            ti._backup = new serverbackup();
            string returnMsg = string.Empty;
            dbinterface db = new dbinterface();
            tool.Log(ref db, av.nj(1752587967) + ddlInstallerWin.SelectedValue + av.nj(1752588028)
                + ddlInstallerLin.SelectedValue + av.nj(1752587182)
                + ddlUser.SelectedValue + av.nj(1752587197) + txtSlots.Text + av.nj(1752587984)
                + ddlLocationLoc.SelectedItem.Text, string.Empty, string.Empty);
            try
            {
                // The location is passed by its label text, not its value. Installers go as an
                // array with the Linux one first. returnMsg is filled by ref and shown on failure.
                good = ti.installerWithThreadLoc(ref db, ddlLocationLoc.SelectedItem.Text, ref returnMsg, new string[] { ddlInstallerLin.SelectedValue, ddlInstallerWin.SelectedValue },
                    ddlUser.SelectedValue, txtSlots.Text, SelfLocation, chkStart.Checked, chkEmail.Checked, Application[av.nj(1752606048)].ToString(),
                    Convert.ToInt32(ddlFastInstallLoc.SelectedValue));
            }
            catch (Exception ex)
            {
                // The exception is only logged, so good stays false and the failure branch shows
                // whatever returnMsg holds.
                tool.Log(ref db, av.nj(1752587820) + ex.Message + ex.StackTrace, string.Empty, string.Empty);
            }

            if (good)
            {
                UpdateError(true, false, av.nj(1752587311));
                txtLog.Text = av.nj(1752587373) + ti.publicNewSrvID.ToString();
            }
            else
            {
                UpdateError(false, true, av.nj(1752587681));
                txtLog.Text = av.nj(1752587886) + returnMsg;
            }
            db.disconnect();
        }

        protected void ddlInstallLoc_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
    }
}
