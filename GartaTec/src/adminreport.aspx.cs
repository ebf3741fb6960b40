/*
 * Serves a signed-in page that shows one of several HTML reports about server rows, queue jobs,
 * search counts and global data rows inside a single container. Page_Load turns the request away
 * unless the session holds the expected markers, then fills the report list on the first request.
 * Picking a report, or pressing the button, runs one handler that maps the selected index to a
 * branch. Each branch queries a dbinterface, passes values through Tools helpers that share that
 * same db by reference, and joins card markup into div1.InnerHtml. The handler closes the
 * connection at its end.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Text;

namespace GartaTec
{
    /// <summary>
    /// Page class whose control fields are wired to server controls of the same IDs. No state is
    /// kept between requests beyond what the session and the controls carry.
    /// </summary>
    public class adminreport : System.Web.UI.Page
    {
        /// <summary>
        /// Holds the report choices. Its SelectedIndex alone decides which branch of the handler
        /// runs, so the order of items added in Page_Load is part of the contract.
        /// </summary>
        protected DropDownList ddlReport;
        /// <summary>
        /// Re-runs the current report on demand.
        /// </summary>
        protected Button Button1;
        /// <summary>
        /// Single output target. Every branch replaces or appends to its InnerHtml, so only one
        /// report is visible at a time.
        /// </summary>
        protected HtmlGenericControl div1;

        /// <summary>
        /// Redirect with endResponse true stops the request at that point. Later checks and the
        /// list filling therefore only run for sessions that pass all three tests.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The session must hold an entry under the key returned by mdl.myip(). If it does not,
            // the request is sent to mdl.myurlns() before any login check.
            if (Session[mdl.myip()] == null) { Response.Redirect(mdl.myurlns(), true); }
            // The null check must come first. Otherwise the ToString call on the next line would
            // throw for a session that never logged in.
            if (Session["Inside"] == null) { Response.Redirect("login.aspx", true); }
            if (Session["Inside"].ToString() != "Yes") { Response.Redirect("login.aspx", true); }

            // Items are added only on the first request. This keeps each postback from appending a
            // second copy of the whole list to the items the control already carries.
            if (!Page.IsPostBack)
            {
                // Index 0 is this first entry. The handler treats index 0 as "clear the output",
                // and the branch at index 1 renders the version cards.
                ddlReport.Items.Add("Installed MapleStory Client Versions");
                ddlReport.Items.Add("View All Game Services");
                ddlReport.Items.Add("All Services Info");
                ddlReport.Items.Add("Check All Shutdown Services");
                ddlReport.Items.Add("Service Channel And Player Count");
                ddlReport.Items.Add("Unassigned Services");
                ddlReport.Items.Add("Top 10 Search");
                ddlReport.Items.Add("All Services");
                ddlReport.Items.Add("All Services (Browser)");
                ddlReport.Items.Add("All Services (File Counter View)");
                ddlReport.Items.Add("All Services (Launcher Cache View)");
                ddlReport.Items.Add("Loaded Global Packages");
            }
        }

        /// <summary>
        /// Dispatches on the selected index: 0 clears the output, 1 to 11 each build one report,
        /// and any other value leaves the output unchanged. Most branches start from cardHeader
        /// plus a title, then add one card per row, and finish by closing the outer containers.
        /// </summary>
        protected void ddlReport_SelectedIndexChanged(object sender, EventArgs e)
        {
            // One Tools instance serves the whole request. Its methods receive db by ref, so they
            // may use, or even replace, the connection that is closed at the end.
            Tools t = new Tools();
            // Typed as object[] but assigned string arrays through array covariance. The foreach
            // loops below cast each element back to string.
            object[] gsqueryresult;
            // Passed by ref to isrunning and GetTime as a shared output string across every
            // iteration.
            string visit = string.Empty;
            dbinterface db = new dbinterface();
            // Opens the row, column, card and header containers. Each branch appends its title
            // text directly after it.
            const string cardHeader = "<div class='row'><div class='col-xl-12'><div class='card'><div class='card-header bg-white d-flex justify-content-between'>";
            string getvar;
            //find out what is selected
            int rptid = ddlReport.SelectedIndex;
            if (rptid == 0)
            {
                div1.InnerHtml = string.Empty;
                return;
            }
            else if (rptid == 1)
            {
                div1.InnerHtml = cardHeader + "Installed MapleStory Client Versions";
                // Each version ID is then used as the key for lookups in both the servers table
                // and mapleversions.
                gsqueryresult = db.custom_multiquery("SELECT m.ID FROM mapleversions m");
                foreach (string ests in gsqueryresult)
                {
                    // Every card starts by closing the heading and containers left open by the
                    // header or by the previous card, then opens a new card.
                    div1.InnerHtml += "</h4></div></div></div></div></div><div class=\"col-md-4\"><div class=\"card\">";
                    div1.InnerHtml += db.get_data("servers", "verdesc", "ID", ests);
                    div1.InnerHtml += "<br />";
                    getvar = db.get_data("servers", "value", "ID", ests);
                    // The raw value column is run through processVariables with this row's ID
                    // before it is shown in the card title.
                    getvar = t.processVariables(getvar, ref db, ests);
                    div1.InnerHtml += "<div class=\"card-header d-flex align-items-center justify-content-between\"><h4 class=\"card-title\">" + ests + " : " + getvar + "</h4></div><div class=\"card-body\">";
                    div1.InnerHtml += "<br />";
                    div1.InnerHtml += "<div class=\"col-md-4\"><div class=\"card\"><div class=\"card-header d-flex align-items-center justify-content-between\"><h4 class=\"card-title\">" + db.get_data("servers", "path", "ID", ests) + " : ";
                    // custom_query returns an object that may be null. In that case ?.ToString()
                    // yields null, and appending null to a string adds nothing.
                    div1.InnerHtml += db.custom_query("SELECT verdesc FROM mapleversions WHERE ID = " + ests + ";")?.ToString();
                    div1.InnerHtml += "</h4></div><div class=\"card-body\">";
                    div1.InnerHtml += "<br />";
                    div1.InnerHtml += db.get_data("servers", "hash", "ID", ests);
                    div1.InnerHtml += "</div></div></div></div>";
                }
                div1.InnerHtml += "</div></div>";
            }
            else if (rptid == 2)
            {
                div1.InnerHtml = cardHeader + "View All Game Services";
                // Lists every server row regardless of state. The fields are fetched one call per
                // column, so each row costs several round trips.
                gsqueryresult = db.custom_multiquery("SELECT s.ID FROM servers s;");
                foreach (string to in gsqueryresult)
                {
                    div1.InnerHtml += "</h4></div></div></div></div></div><div class=\"col-md-4\"><div class=\"card\">";
                    getvar = db.get_data("servers", "value", "ID", to);
                    getvar = t.processVariables(getvar, ref db, to);
                    div1.InnerHtml += "<div class=\"card-header d-flex align-items-center justify-content-between\"><h4 class=\"card-title\">" + to + " : " + getvar + "</h4></div><div class=\"card-body\">";
                    div1.InnerHtml += "<br />";
                    // Prints the unprocessed value column under the title, which shows the
                    // processed form of the same column.
                    div1.InnerHtml += (db.custom_query("SELECT value FROM servers WHERE ID = " + to + ";"))?.ToString();
                    div1.InnerHtml += "<br />";
                    div1.InnerHtml += db.get_data("servers", "Info", "ID", to);
                    div1.InnerHtml += "<br />";
                    div1.InnerHtml += db.get_data("servers", "Status", "ID", to);
                    div1.InnerHtml += "<br />";
                    div1.InnerHtml += db.get_data("servers", "UserID", "ID", to);
                    div1.InnerHtml += "<br />";
                    div1.InnerHtml += db.get_data("servers", "IP", "ID", to);
                    div1.InnerHtml += "<br />";
                    div1.InnerHtml += db.get_data("servers", "IP2", "ID", to);
                    div1.InnerHtml += "</div></div></div></div>";
                }
                div1.InnerHtml += "</div></div>";
            }
            else if (rptid == 3)
            {
                // Only rows for which isrunning returns true get a card. Stopped rows are skipped
                // silently, so an empty report can mean nothing is running.
                div1.InnerHtml = cardHeader + "All Services Info";
                gsqueryresult = db.custom_multiquery("SELECT s.ID FROM servers s");
                string txtConsole = string.Empty;
                foreach (string to in gsqueryresult)
                {
                    // The result for a single row comes back flattened. The indices match the
                    // selected columns: 0 useruid, 1 mapaths, 2 lastact, 3 server.
                    string[] clArr = db.custom_multiquery("SELECT `useruid`, `mapaths`, `lastact`, `server` FROM servers WHERE ID = " + to);
                    //check if is up
                    if (t.isrunning(Convert.ToInt32(to), ref db, ref txtConsole) == true)
                    {
                        div1.InnerHtml += "</h4></div></div></div></div></div><div class=\"col-md-4\"><div class=\"card\">";
                        getvar = t.processVariables(clArr[0], ref db, to);
                        div1.InnerHtml += "<div class=\"card-header d-flex align-items-center justify-content-between\"><h4 class=\"card-title\">" + to + " : " + getvar + "</h4></div><div class=\"card-body\">";
                        div1.InnerHtml += "<br />";
                        div1.InnerHtml += clArr[2];
                        div1.InnerHtml += "<br />";
                        div1.InnerHtml += clArr[1];
                        div1.InnerHtml += "<br />";
                        // mapaths must hold non-negative integer text. Otherwise Convert.ToUInt32
                        // throws and the whole report fails rather than just this card.
                        List<string> chresult = t.getChildrenWrapper(ref db, Convert.ToUInt32(clArr[1]), Convert.ToInt32(to), clArr[3]);
                        string cms = "<div class='col-lg-4'>";
                        // Each child is followed by ", ", so a null child adds only the separator.
                        // For example, ["a","b"] becomes "a, b, ".
                        foreach (object cvr in chresult) cms += cvr?.ToString() + ", ";
                        // TrimEnd removes every trailing comma and space, so "a, b, " becomes "a,
                        // b". An empty child list leaves the div empty.
                        div1.InnerHtml += cms.TrimEnd(',', ' ') + "</div></div></div></div>";
                    }
                }
                div1.InnerHtml += "</div></div>";
            }
            else if (rptid == 4)
            {
                // Badge markup for one bit of useroption: a set bit is shown as 1 and a clear bit
                // as 0.
                string optOn = "<span class=\"badge badge-success\">1</span> ";
                string optOff = "<span class=\"badge badge-secondary\">0</span> ";
                div1.InnerHtml = cardHeader + "Service Channel And Player Count";
                gsqueryresult = db.custom_multiquery("SELECT s.ID FROM servers s ORDER BY s.ID");
                foreach (string to in gsqueryresult)
                {
                    div1.InnerHtml += "</h4></div></div></div></div></div><div class=\"col-md-4\"><div class=\"card\">";
                    getvar = db.get_data("servers", "value", "ID", to);
                    getvar = t.processVariables(getvar, ref db, to);
                    div1.InnerHtml += "<div class=\"card-header d-flex align-items-center justify-content-between\"><h4 class=\"card-title\">" + to + " : " + getvar + "</h4></div><div class=\"card-body\">";
                    div1.InnerHtml += "<br />";
                    div1.InnerHtml += db.custom_query("SELECT value FROM servers WHERE ID = " + to + ";")?.ToString();
                    // IntToBin must return at least 16 characters, or Substring below throws once
                    // bit reaches past the end.
                    string useropt = t.IntToBin(db.get_data("servers", "useroption", "ID", to), 16);
                    // Walks character positions 15 down to 0, so the badges come out in reverse
                    // string order. For "0000000000000101", positions 15 and 13 are '1', giving
                    // badges 1,0,1 followed by thirteen 0s.
                    for (int bit = 15; bit >= 0; bit--)
                    {
                        if (useropt.Substring(bit, 1) == "1")
                        {
                            div1.InnerHtml += optOn;
                        }
                        else
                        {
                            div1.InnerHtml += optOff;
                        }
                    }
                    div1.InnerHtml += "</div></div></div></div>";
                }
                div1.InnerHtml += "</div></div>";
            }
            else if (rptid == 5)
            {
                // Same running filter as index 3, but this branch shows process figures from
                // processInfo instead of children.
                div1.InnerHtml = cardHeader + "Running Services Info";
                gsqueryresult = db.custom_multiquery("SELECT s.ID FROM servers s");
                foreach (string to in gsqueryresult)
                {
                    // int.Parse throws on null or non-numeric text. An ID that does not parse
                    // aborts the rest of the report.
                    if (t.isrunning(int.Parse(to), ref db, ref visit))
                    {
                        div1.InnerHtml += "</h4></div></div></div></div></div><div class=\"col-md-4\"><div class=\"card\">";
                        getvar = db.get_data("servers", "value", "ID", to);
                        getvar = t.processVariables(getvar, ref db, to);
                        div1.InnerHtml += "<div class=\"card-header d-flex align-items-center justify-content-between\"><h4 class=\"card-title\">" + to + " : " + getvar + "</h4></div><div class=\"card-body\">";
                        div1.InnerHtml += "<br />";
                        div1.InnerHtml += db.custom_query("SELECT value FROM servers WHERE ID = " + to + ";")?.ToString();
                        div1.InnerHtml += "<br />";
                        string pid = db.get_data("servers", "pid", "ID", to);
                        div1.InnerHtml += pid;
                        div1.InnerHtml += "<br />";
                        // processInfo receives the pid, the server column and the row ID, and
                        // returns the cpu, memory, cpu time and start values printed below.
                        Tools.ResourceInfo resinfo = t.processInfo(pid, db.get_data("servers", "server", "ID", to), to, ref db);
                        div1.InnerHtml += resinfo.cpu;
                        div1.InnerHtml += "<br />";
                        // The mem text must parse as a number under the current culture. For
                        // example, 123.456 is shown as "123.46 MB".
                        div1.InnerHtml += string.Format("{0:0.00} MB", Convert.ToDouble(resinfo.mem));
                        div1.InnerHtml += "<br />";
                        div1.InnerHtml += resinfo.cputime;
                        div1.InnerHtml += "<br />";
                        div1.InnerHtml += resinfo.start;
                        div1.InnerHtml += "</div></div></div></div>";
                    }
                }
                div1.InnerHtml += "</div></div>";
            }
            else if (rptid == 6 || rptid == 7 || rptid == 8)
            {
                // All three indices share a nine-column layout, so one renderer serves them. Index
                // 6 lists the whole queue newest first, 7 the top10 table, and 8 only queue rows
                // whose status is not 0.
                string qquery = "SELECT ID, time, serverid, userid, job, arg1, arg2, status, result FROM queue ORDER BY ID DESC";
                if (ddlReport.SelectedIndex == 7)
                {
                    // Constants pad top10 into the queue layout: word fills the server slot,
                    // searchcount the user slot, IP the first argument, time and job are 0, and
                    // status is -1, so each row renders as a queue card.
                    qquery = "SELECT ID, 0, word, searchcount, 0, IP, '', -1, '' FROM top10 ORDER BY ID DESC;";
                }
                if (ddlReport.SelectedIndex == 8)
                {
                    qquery = "SELECT ID, time, serverid, userid, job, arg1, arg2, status, result FROM queue WHERE status != 0 ORDER BY ID DESC";
                }
                // Rows arrive flattened row after row. The loop steps by nine and assumes the
                // length is a whole number of rows. For example, 18 values give x = 0 and x = 9.
                string[] fileArr = db.custom_multiquery(qquery);
                int i = 9;
                // Only an initial capacity guess. The builder grows as needed, and using it here
                // avoids rebuilding InnerHtml on every append.
                StringBuilder stackq = new StringBuilder(fileArr.Length * 10);
                stackq.Append(cardHeader + "Top 10 Search");
                for (int x = 0; x < fileArr.Length; x = x + i)
                {
                    stackq.Append("</h4></div></div></div></div></div><div class=\"col-md-4\"><div class=\"card\">");
                    stackq.Append(HttpUtility.HtmlEncode(fileArr[x]));
                    stackq.Append("<br />");
                    // The session must hold ADUTZ, passed as the time zone argument for the local
                    // time conversion. Without it ToString throws. Top10 rows pass 0 here.
                    stackq.Append(t.UnixTimeToDateTimeLocal(fileArr[x + 1], Session["ADUTZ"].ToString()).ToString());
                    stackq.Append("<br />");
                    stackq.Append(HttpUtility.HtmlEncode(fileArr[x + 2]));
                    stackq.Append("<br />");
                    stackq.Append(HttpUtility.HtmlEncode(fileArr[x + 3]));
                    stackq.Append("<br />");
                    // Casts the numeric job to the queue.job enum for display. A value with no
                    // named member prints as its number.
                    stackq.Append(((queue.job)Convert.ToInt32(fileArr[x + 4])).ToString());
                    stackq.Append("<br />");
                    stackq.Append(HttpUtility.HtmlEncode(fileArr[x + 5]));
                    stackq.Append("<br />");
                    stackq.Append(HttpUtility.HtmlEncode(fileArr[x + 6]));
                    stackq.Append("</div><div class=\"card-body\">");
                    string statusmark = string.Empty;
                    // Colours a dot by status: -1 and 0 secondary, 1 primary, 2 success, 3
                    // warning, 4 danger. Any other status gets no dot, but its enum text is still
                    // appended.
                    switch (fileArr[x + 7])
                    {
                        case "-1":
                        case "0":
                            statusmark += "<span class=\"text-secondary\">&#9679;</span> ";
                            break;
                        case "1":
                            statusmark += "<span class=\"text-primary\">&#9679;</span> ";
                            break;
                        case "2":
                            statusmark += "<span class=\"text-success\">&#9679;</span> ";
                            break;
                        case "3":
                            statusmark += "<span class=\"text-warning\">&#9679;</span> ";
                            break;
                        case "4":
                            statusmark += "<span class=\"text-danger\">&#9679;</span> ";
                            break;
                    }
                    // The status must parse as an integer. For top10 rows, -1 is printed as its
                    // enum name if one exists, otherwise as "-1".
                    stackq.Append(statusmark + ((queue.status)Convert.ToInt32(fileArr[x + 7])).ToString());
                    stackq.Append("<br />");
                    if (!string.IsNullOrEmpty(fileArr[x + 8]))
                    {
                        if (fileArr[x + 8].Contains("\n"))
                        {
                            // Encoding happens before newlines become <br /> tags. Doing it the
                            // other way round would escape the inserted tags into visible text.
                            stackq.Append(HttpUtility.HtmlEncode(fileArr[x + 8]).Replace("\n", "<br />"));
                        }
                        else
                        {
                            stackq.Append(HttpUtility.HtmlEncode(fileArr[x + 8]));
                        }
                    }
                    stackq.Append("</div></div></div></div>");
                }
                stackq.Append("</div></div>");
                div1.InnerHtml = stackq.ToString();
            }
            else if (rptid == 9)
            {
                // Lists only rows with a non-zero userid, then checks on the target host whether
                // each row's paths and file exist.
                div1.InnerHtml = "<pre>";
                div1.InnerHtml += cardHeader + "All Services (File Counter View)";
                gsqueryresult = db.custom_multiquery("SELECT s.ID FROM servers s WHERE s.userid != 0");
                string ok = string.Empty;
                foreach (string to in gsqueryresult)
                {
                    //get row info
                    string[] getdet = db.custom_multiquery("SELECT s.`Status`, s.`userID`, s.`serverip`, s.`porta`, s.`url`, s.`path`, s.`xpath`, s.`hash`, s.`verdesc`, s.`maxplayers`,s.`lastact`, s.`players`,`lastrun`, `instime`, `useroption` FROM servers s WHERE s.`ID` = " + to);
                    string id = t.processVariables(getdet[0], ref db, to);
                    string c = t.processVariables(getdet[5], ref db, to);
                    string x = t.processVariables(getdet[6], ref db, to);
                    string h = t.processVariables(getdet[7], ref db, to);

                    string u = t.processVariables(getdet[8], ref db, to);
                    DateTime tlastrun = t.UnixTimeToDateTime(getdet[12]);
                    DateTime tinstime = t.UnixTimeToDateTime(getdet[13]);
                    bool warn = false;
                    // Flags rows whose userID is 1 and whose lastrun is set but whose url does not
                    // contain the ID text. This is a substring test, so ID "1" also matches a url
                    // containing "12".
                    if (getdet[1] == "1" && getdet[12] != "0" && !getdet[4].Contains(to))
                    {
                        warn = true;
                    }

                    // The remote file_verify runs only when serverip differs from the application
                    // value mcip and verdesc names a .zip. serverip must be integer text for the
                    // conversion.
                    if (getdet[2] != Application["mcip"].ToString() && getdet[8].Contains(".zip"))
                    {
                        if (t.remote_command(ref db, Convert.ToInt32(to), "file_verify", getdet[8], ref ok, Convert.ToInt32(getdet[2])) == true)
                        {
                            // ok is shared by every remote, directory and file check in this loop.
                            // u takes whatever text file_verify left in it, which Fileexist then
                            // checks.
                            u = ok;
                        }
                    }
                    div1.InnerHtml += "</h4></div></div></div></div></div><div class=\"col-md-4\"><div class=\"card\">";
                    div1.InnerHtml += "<div class=\"card-header d-flex align-items-center justify-content-between\"><h4 class=\"card-title\">Service-" + to + " : " + to + "</h4></div><div class=\"card-body\">";
                    div1.InnerHtml += "<br />";
                    // A userID of "0" shows the processed Status plainly. Any other value wraps it
                    // in a mark highlight.
                    if (getdet[1] == "0")
                    {
                        div1.InnerHtml += "<h4 class=\"card-title\">Info " + to + " : " + id + "</h4></div><div class=\"card-body\">";
                    }
                    else
                    {
                        div1.InnerHtml += "<h4 class=\"card-title\">Info " + to + " : <mark class=\"previewer-demo-mark\">" + id + "</mark></h4></div><div class=\"card-body\">";
                    }
                    div1.InnerHtml += "<br />";
                    div1.InnerHtml += getdet[3];
                    div1.InnerHtml += "<br />";
                    // A lastact of "1" shows players : maxplayers plainly. Any other value
                    // highlights the maxplayers figure.
                    if (getdet[10] == "1")
                    {
                        div1.InnerHtml += "<div class=\"col-md-4\"><div class=\"card\"><div class=\"card-header d-flex align-items-center justify-content-between\"><h4 class=\"card-title\">" + getdet[11] + " : " + getdet[9] + "</h4></div><div class=\"card-body\">";
                    }
                    else
                    {
                        div1.InnerHtml += "<div class=\"col-md-4\"><div class=\"card\"><div class=\"card-header d-flex align-items-center justify-content-between\"><h4 class=\"card-title\">" + getdet[11] + " : <mark class=\"previewer-demo-mark\">" + getdet[9] + "</mark></h4></div><div class=\"card-body\">";
                    }
                    div1.InnerHtml += "<br />";

                    // Each path is printed plain when the existence check on the host given by
                    // serverip returns true, and wrapped in a mark otherwise. The checks cover
                    // url, path and the possibly replaced verdesc.
                    if (t.Direxist(ref db, Convert.ToInt32(getdet[2]), getdet[4], ref ok) == true)
                    {
                        div1.InnerHtml += getdet[4];
                    }
                    else
                    {
                        div1.InnerHtml += "<mark class=\"previewer-demo-mark\">" + getdet[4] + @"</mark>";
                    }
                    div1.InnerHtml += "<br />";

                    if (t.Direxist(ref db, Convert.ToInt32(getdet[2]), c, ref ok) == true)
                    {
                        div1.InnerHtml += c;
                    }
                    else
                    {
                        div1.InnerHtml += @"<mark class=""previewer-demo-mark"">" + c + @"</mark>";
                    }
                    div1.InnerHtml += "<br />";

                    if (t.Fileexist(ref db, Convert.ToInt32(getdet[2]), u, ref ok) == true)
                    {
                        div1.InnerHtml += u;
                    }
                    else
                    {
                        div1.InnerHtml += @"<mark class=""previewer-demo-mark"">" + u + @"</mark>";
                    }
                    div1.InnerHtml += "<br />";

                    div1.InnerHtml += x;
                    div1.InnerHtml += "<br />";

                    div1.InnerHtml += h;
                    div1.InnerHtml += "<br />";

                    if (warn == true)
                    {
                        div1.InnerHtml += "Warning instid not set or invalid for this node, please check !!!</br>";
                    }

                    // Dates are printed only when their year is after 1970. This hides values in
                    // the epoch year, such as a zero timestamp if the conversion counts from the
                    // Unix epoch.
                    if (tlastrun.Year > 1970)
                    {
                        div1.InnerHtml += "Last Run:" + tlastrun.ToShortDateString() + @"<br />";
                    }

                    if (tinstime.Year > 1970)
                    {
                        div1.InnerHtml += "Installed Date:" + tinstime.ToShortDateString() + @"<br />";
                    }
                    div1.InnerHtml += "<br />";

                    // Each link opens mainWindow.aspx in a popup named 'win'. It passes the
                    // session value AppSrvId, a command (claim, releasenode or releasenodefull)
                    // and this row's ID. The session must hold AppSrvId, or ToString throws.
                    div1.InnerHtml += "<div class=\"col-md-4\"><div class=\"card\"><div class=\"card-header d-flex align-items-center justify-content-between\"><h4 class=\"card-title\"><mark class=\"previewer-demo-mark\">Settings</mark></h4></div><a href=\"javascript:void(0);\" onclick=\"javascript:window.open('mainWindow.aspx?id=" + Session["AppSrvId"].ToString() + "&cmd=claim&srv=" + to + "','win', 'width=300,height=400,toolbar=0,resizable=1,scrollbars=1'); return false\"> Tbd </a> | ";
                    div1.InnerHtml += "<a href=\"javascript:void(0);\" onclick=\"javascript:window.open('mainWindow.aspx?id=" + Session["AppSrvId"].ToString() + "&cmd=releasenode&srv=" + to + "','win', 'width=300,height=400,toolbar=0,resizable=1,scrollbars=1'); return false\"> Lite1 </a> | ";
                    div1.InnerHtml += "<a href=\"javascript:void(0);\" onclick=\"javascript:window.open('mainWindow.aspx?id=" + Session["AppSrvId"].ToString() + "&cmd=releasenodefull&srv=" + to + "','win', 'width=300,height=400,toolbar=0,resizable=1,scrollbars=1'); return false\"> Lite2 </a>";
                    div1.InnerHtml += "</div></div></div></div>";
                }
                div1.InnerHtml += "</div></div>";
            }
            else if (rptid == 10)
            {
                div1.InnerHtml = "<div class='row'>";
                // Covers only rows whose hash column equals '213'. One resource card is built per
                // row inside a single row container.
                gsqueryresult = db.custom_multiquery("SELECT servers.ID FROM servers WHERE hash = '213'");
                foreach (string to in gsqueryresult)
                {
                    div1.InnerHtml += "<div class=\"col-xl-3 col-md-4 col-sm-6\"> <div class=\"card\">";
                    string DNCat = "bg-success";
                    Tools.ResourceInfoSDef cproc = t.sdefInfo(to, ref db);
                    // The CPU figure is rounded to a whole percent using banker's rounding. For
                    // example, 84.5 becomes 84 (success), 85.4 becomes 85 (warning) and 89.6
                    // becomes 90 (danger).
                    int icpu = Convert.ToInt32(Math.Round(cproc.cpu, 0));
                    string[] getsrvinfo = db.custom_multiquery("SELECT value FROM servers WHERE id = " + to);

                    if (icpu >= 80 & icpu <= 89)
                    {
                        DNCat = "bg-warning";
                    }
                    if (icpu >= 90)
                    {
                        DNCat = "bg-danger";
                    }

                    // The value query must return at least one element, or indexing [0] throws.
                    div1.InnerHtml += "<div class='card-header text-white d-flex align-items-center justify-content-between'><h5 class=\"text-white\">Service" + getsrvinfo[0] + " - " + to + "</h5> </div>";

                    // The stopwatch times only the GetTime call, and that duration is shown as
                    // AAT. The current time is read after the call, so the call's latency feeds
                    // into the drift.
                    System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
                    stopwatch.Start();
                    DateTime time = t.GetTime(ref db, Convert.ToInt32(to), ref visit);
                    stopwatch.Stop();
                    DateTime currenttime = DateTime.Now;
                    DateTime utctime = currenttime.ToUniversalTime();
                    // DateTime subtraction ignores Kind, so GetTime's result is treated as UTC
                    // here. Positive drift means the returned time is behind this machine's UTC
                    // clock.
                    double drift = utctime.Subtract(time).TotalSeconds;
                    // Clamps before the cast because converting an out-of-range double to int
                    // gives an unspecified value. The cast truncates toward zero, so 7.8 becomes 7
                    // and -5.5 becomes -5.
                    int timespan = (int)Math.Max(int.MinValue, Math.Min(int.MaxValue, drift));
                    // Bands: a drift strictly inside ±5 seconds is secondary, inside ±10 is
                    // warning, and anything else is danger. For example, -5 falls in the warning
                    // band.
                    if (timespan < 5 && timespan > -5)
                    {
                        div1.InnerHtml += "<div class=\"media mt-3\"><div class='alert alert-secondary d-flex' role='alert'><div class='text-secondary'> LOG |</div><div class=\"float-right\"><b>Local Time approx:</b>" + time.ToString() + @"</ b> <b>AAT</b> " + stopwatch.ElapsedMilliseconds + " ms<b> DiffTime:</b> " + timespan + "</div></div></div>";
                    }
                    else if (timespan < 10 && timespan > -10)
                    {
                        div1.InnerHtml += "<div class=\"media mt-3\"><div class='alert alert-warning d-flex' role='alert'><div class='text-warning'> LOG |</div><div class=\"float-right\"><b>Local Time approx:</b>" + time.ToString() + @"</ b> <b>AAT</b> " + stopwatch.ElapsedMilliseconds + " ms<b> DiffTime:</b> " + timespan + "</div></div></div>";
                    }
                    else
                    {
                        div1.InnerHtml += "<div class=\"media mt-3\"><div class='alert alert-danger d-flex' role='alert'><div class='text-danger'> LOG |</div><div class=\"float-right\"><b>Local Time approx:</b>" + time.ToString() + @"</ b> <b>AAT</b> " + stopwatch.ElapsedMilliseconds + " ms<b> DiffTime:</b> " + timespan + "</div></div></div>";
                    }

                    string cpu = string.Format("<div class=\"progress\"><div class=\"progress-bar {0}\" role=\"progressbar\" style=\"width: {1}%;\" aria-valuenow=\"{2}\" aria-valuemin=\"0\" aria-valuemax=\"100\">{3}% CPU Usage</div></div>", DNCat, icpu, icpu, icpu);
                    int cMem = Convert.ToInt32(Math.Round(cproc.mem, 0));
                    int cUsed = Convert.ToInt32(Math.Round(cproc.usedram, 0));
                    int pMem = 0;
                    // Requiring both values to be positive avoids dividing by zero. Math.Round
                    // only accepts double or decimal, so the division is not integer division. For
                    // example, 6000 used of 8000 gives 75.
                    if (cproc.usedram > 0 && cproc.mem > 0)
                    {
                        pMem = Convert.ToInt32(Math.Round(((cproc.usedram / cproc.mem) * 100), 0));
                    }

                    DNCat = "bg-success";
                    // The danger test comes second so that it overrides warning. 75 to 89 is
                    // warning and 90 or more is danger.
                    if (pMem >= 75)
                    {
                        DNCat = "bg-warning";

                    }
                    if (pMem >= 90)
                    {
                        DNCat = "bg-danger";
                    }

                    string ram = string.Format("<div class=\"progress\"><div class=\"progress-bar {0}\" role=\"progressbar\" style=\"width: {1}%;\" aria-valuenow=\"{2}\" aria-valuemin=\"0\" aria-valuemax=\"100\">RAM Usage({3} / {4})</div></div>", DNCat, pMem, pMem, cUsed, cMem);
                    div1.InnerHtml += string.Format("<nav class=\"nav nav-tabs\">  <li class=\"nav-item\"><a class=\"nav-link disabled text-info\" href=\"#\">[CPU Core(s) {0}]</a></li></nav>", cproc.totalcpus);
                    div1.InnerHtml += "<div class=\"card-body\">" + cpu + "</div>";
                    div1.InnerHtml += "<div class=\"card-body\">" + ram + "</div>";
                    div1.InnerHtml += "</div>";
                }
            }
            else if (rptid == 11)
            {
                div1.InnerHtml = cardHeader + "Loaded Global Packages";
                // Four columns per row, flattened, so the loop steps by four. BinaryValue is shown
                // through ToString of whatever text the query returned.
                gsqueryresult = db.custom_multiquery("SELECT ID, Name, Desc_, BinaryValue  FROM glbdata");
                for (int x = 0; x < gsqueryresult.Length; x = x + 4)
                {
                    div1.InnerHtml += "</h4></div></div></div></div></div><div class=\"col-md-4\"><div class=\"card\">";
                    div1.InnerHtml += gsqueryresult[x]?.ToString();
                    div1.InnerHtml += "<br />";
                    div1.InnerHtml += gsqueryresult[x + 1]?.ToString();
                    div1.InnerHtml += "<br />";
                    div1.InnerHtml += gsqueryresult[x + 2]?.ToString();
                    div1.InnerHtml += "<br />";
                    div1.InnerHtml += gsqueryresult[x + 3]?.ToString();
                    div1.InnerHtml += "</div></div></div></div>";
                }
                div1.InnerHtml += "</div></div>";
            }

            // Closes the connection for every report branch once its markup has been built.
            db.disconnect();

        }

        /// <summary>
        /// Calls the handler with null arguments, which it never reads, so the current selection is
        /// rebuilt from fresh data.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            ddlReport_SelectedIndexChanged(null, null);
        }
    }
}
