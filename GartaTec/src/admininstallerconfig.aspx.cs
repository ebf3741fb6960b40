/*
 * Admin page for editing installer configuration records. Page_Load checks two session entries,
 * then fills the record and GT drop-downs through one shared dbinterface connection. Picking a
 * record loads its sixteen columns into the form, and BtnUpdate writes them back in the same
 * order. It also creates a folder named by the record id under a drive path from a settings query,
 * holding empty config files, a name file and a cache folder. Export writes record fields and
 * base64 config file contents as tagged text, and Import_Data parses that text into a new record
 * and files.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.IO;
using WebSocketSharp;
using System.Text;


namespace GartaTec
{
    public partial class admininstallerconfig : System.Web.UI.Page
    {
        /// <summary>
        /// Every request must pass both session checks. The checks run before the postback test, so
        /// button handlers are covered as well.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // verify login
            if (Session[av.nj(1752604550)] == null) { Response.Redirect(av.nj(1752604554), true); return; }
            // The second session entry must exist and match an expected value; otherwise the
            // request is redirected and ended.
            if (Session[av.nj(1752604568)] == null) { Response.Redirect(av.nj(1752566728), true); return; }
            if (Session[av.nj(1752604568)].ToString() != av.nj(1752604668)) { Response.Redirect(av.nj(1752566728), true); return; }
            // This is set on every request, postbacks included, so the delete button always
            // carries the attribute.
            btnDel.Attributes[av.nj(1752604630)] = av.nj(1752588201);
            // On postback the drop-downs keep their items and selection from view state; reloading
            // them here would reset the user's selection before the event handler runs.
            if (this.Page.IsPostBack) { return; }
            dbinterface dbi = new dbinterface();
            // Both lists share one connection, which is closed once after both are filled.
            get_configs(ref dbi);
            get_gt(ref dbi);
            dbi.disconnect();
        }

        /// <summary>
        /// The query returns a flat array of triples (id, then two display parts). Each triple
        /// becomes one item: its text is built from elements 1 and 2 plus the id between
        /// separators, and its value is the id. For example, ("7","A","B") gives value "7". The
        /// placeholder added first keeps index 0 meaning "nothing chosen", which BtnUpdate checks.
        /// </summary>
        private void get_gt(ref dbinterface dbi)
        {
            ddlGT.Items.Clear();
            ddlGT.Items.Add(av.nj(1752577141));
            string[] gts = dbi.custom_multiquery(av.nj(1752588232));
            // The array length must be a multiple of three. An empty result gives an upper bound
            // of -1, so no items are added.
            for (int ext = 0; ext <= gts.GetUpperBound(0); ext += 3)
            {
                ddlGT.Items.Add(new ListItem(gts[ext + 1] + av.nj(1752613590) + gts[ext + 2] + av.nj(1752588044) + gts[ext] + av.nj(1752596881), gts[ext]));
            }
        }

        /// <summary>
        /// Same scheme as get_gt, but with pairs of id and name. Item 0 is a placeholder that every
        /// handler treats as "no record selected".
        /// </summary>
        private void get_configs(ref dbinterface dbi)
        {
            ddlConfigs.Items.Clear();
            ddlConfigs.Items.Add(av.nj(1752588051));
            string[] configs = dbi.custom_multiquery(av.nj(1752585958));
            for (int ext = 0; ext <= configs.GetUpperBound(0); ext += 2)
            {
                ddlConfigs.Items.Add(new ListItem(configs[ext + 1] + av.nj(1752613590) + configs[ext] + av.nj(1752596881), configs[ext]));
            }
        }

        /// <summary>
        /// Selections are cleared first so a value from the previous record can't stay selected
        /// when the new one has an empty field.
        /// </summary>
        protected void ddlConfigs_SelectedIndexChanged(object sender, EventArgs e)
        {
            ddlGT.ClearSelection();
            ddlPlatform.ClearSelection();
            ddlSteamCMD.ClearSelection();
            lblError.InnerHtml = string.Empty;
            lblError.Attributes[av.nj(1752613461)] = string.Empty;
            // Choosing the placeholder only empties the form; nothing is read from the database.
            if (ddlConfigs.SelectedIndex == 0) { clear_form(); return; }
            string sel = ddlConfigs.SelectedItem.Value;
            dbinterface dbi = new dbinterface();
            // The record is fetched by appending the selected id to the query. Positions 0 to 15
            // of the row map to the same controls that BtnUpdate reads in the same order.
            string[] data = dbi.custom_multiquery(av.nj(1752588144) + sel);
            txtDel.Text = data[15];
            txtName.Text = data[0];
            txtTemplate.Text = data[1];
            if (!data[2].IsNullOrEmpty()) { ddlPlatform.Items.FindByValue(data[2]).Selected = true; }
            if (!data[3].IsNullOrEmpty())
            {
                // If the stored GT id is no longer in the list, the catch leaves the GT list
                // unselected and the rest of the record still loads.
                try { ddlGT.Items.FindByValue(data[3]).Selected = true; } catch { }
            }
            txtCfgs.Text = data[4];
            txtPre.Text = data[5];
            txtPost.Text = data[6];
            if (!data[7].IsNullOrEmpty()) { ddlSteamCMD.Items.FindByValue(data[7]).Selected = true; }
            txtCache.Text = data[8];
            txtNotes.Text = data[9];
            txtSteamExtras.Text = data[10];
            txtSteamun.Text = data[11];
            txtSteampw.Text = data[12];
            txtUpdateCacheExe.Text = data[13];
            txtUpdateCacheExeArgs.Text = data[14];
            dbi.disconnect();
            // Stored values are normalised the same way as before a save, so the form never shows
            // leading slashes.
            FixUpPaths();
        }

        /// <summary>
        /// Removes leading separators from each config path and from the cache path, so
        /// Path.Combine treats them as relative. Path.Combine returns the second argument alone
        /// when it is rooted.
        /// </summary>
        private void FixUpPaths()
        {
            // Splitting on both CR and LF with RemoveEmptyEntries also drops blank lines. For
            // example, "\cfg\a.ini", a blank line and "/b.txt" become "cfg\a.ini" and "b.txt".
            string[] lines = txtCfgs.Text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            string txt = string.Empty;
            foreach (var line in lines)
            {
                txt += line.TrimStart(new char[] { '\\', '/' }) + Environment.NewLine;
            }
            // The loop adds a newline after every line, so the final one is trimmed off.
            txtCfgs.Text = txt.TrimEnd(new char[] { '\r', '\n' });
            txtCache.Text = txtCache.Text.TrimStart(new char[] { '\\', '/' });
        }

        protected void clear_form()
        {
            ddlGT.ClearSelection();
            ddlPlatform.ClearSelection();
            ddlSteamCMD.ClearSelection();
            txtName.Text = string.Empty;
            txtTemplate.Text = string.Empty;
            txtCfgs.Text = string.Empty;
            txtPre.Text = string.Empty;
            txtPost.Text = string.Empty;
            txtCache.Text = string.Empty;
            txtNotes.Text = string.Empty;
            txtSteamExtras.Text = string.Empty;
            txtSteamun.Text = string.Empty;
            txtSteampw.Text = string.Empty;
            txtUpdateCacheExe.Text = string.Empty;
            txtUpdateCacheExeArgs.Text = string.Empty;
            txtDel.Text = string.Empty;
        }

        /// <summary>
        /// The message is set through InnerText, so it is HTML-encoded. ok takes precedence over
        /// err, and when neither is set a third attribute value is used.
        /// </summary>
        private void UpdateError(bool ok, bool err, string mes)
        {
            lblError.InnerText = mes;
            if (ok) { lblError.Attributes[av.nj(1752613461)] = av.nj(1752597199); return; }
            if (err) { lblError.Attributes[av.nj(1752613461)] = av.nj(1752596998); return; }
            lblError.Attributes[av.nj(1752613461)] = av.nj(1752567641);
        }

        /// <summary>
        /// Both a record and a GT must be chosen before anything is written.
        /// </summary>
        protected void BtnUpdate_Click(object sender, EventArgs e)
        {
            if (ddlConfigs.SelectedIndex == 0) { UpdateError(false, true, av.nj(1752580151)); return; }
            if (ddlGT.SelectedIndex == 0) { UpdateError(false, true, av.nj(1752580116)); return; }
            // Paths are normalised before saving, so both the database and the files created below
            // use relative paths.
            FixUpPaths();
            lblError.InnerHtml = string.Empty;
            lblError.Attributes[av.nj(1752613461)] = string.Empty;
            Tools t = new Tools();
            if (ddlConfigs.SelectedIndex == 0) { UpdateError(false, true, av.nj(1752580221)); return; }
            string sel = ddlConfigs.SelectedItem.Value;
            dbinterface dbi = new dbinterface();
            // The sixteen column names pair by index with data[0..15]. Adding or reordering a
            // column means changing this array, the data assignments below and the read order in
            // ddlConfigs_SelectedIndexChanged together.
            string[] fields = new string[]{
                        av.nj(1752576191),
                        av.nj(1752580185),
                        av.nj(1752576227),
                        av.nj(1752609853),
                        av.nj(1752580522),
                        av.nj(1752580540),
                        av.nj(1752580482),
                        av.nj(1752578413),
                        av.nj(1752580503),
                        av.nj(1752578811),
                        av.nj(1752580507),
                        av.nj(1752580595),
                        av.nj(1752580549),
                        av.nj(1752580567),
                        av.nj(1752580389),
                        av.nj(1752580402)
                };
            string[] data = new string[fields.Length];
            data[0] = txtName.Text;
            data[1] = txtTemplate.Text;
            data[2] = ddlPlatform.SelectedValue;
            data[3] = ddlGT.SelectedValue;
            data[4] = txtCfgs.Text;
            data[5] = txtPre.Text;
            data[6] = txtPost.Text;
            data[7] = ddlSteamCMD.SelectedValue;
            data[8] = txtCache.Text;
            data[9] = txtNotes.Text;
            data[10] = txtSteamExtras.Text;
            data[11] = txtSteamun.Text;
            data[12] = txtSteampw.Text;
            data[13] = txtUpdateCacheExe.Text;
            data[14] = txtUpdateCacheExeArgs.Text;
            data[15] = txtDel.Text;
            // Updates the row whose key column equals the selected record id.
            dbi.update_multidata(av.nj(1752577550), fields, data, av.nj(1752597731), sel);
            // Settings row: element 2 is the root for record folders and exported files, and
            // element 0 is the root for cache folders.
            string[] gconfs = dbi.custom_multiquery(av.nj(1752580358));
            dbi.disconnect();
            string harddrive = gconfs[2];
            // Each record's files live in a folder named by its id, for example <root>\12.
            string gamedir = Path.Combine(harddrive, sel);
            // make gamedir
            if (!Directory.Exists(harddrive) || !Directory.Exists(gamedir))
            {
                // CreateDirectory also creates missing parents, and it does nothing if the folder
                // already exists.
                Directory.CreateDirectory(gamedir);
            }
            // create config files if not exist
            string[] filepath = txtCfgs.Text.Split(new char[] { '\r', '\n' }, StringSplitOptions.None);
            // Splitting with StringSplitOptions.None leaves empty entries for CRLF pairs; the
            // IsNullOrEmpty test skips them.
            foreach (var p in filepath)
            {
                string file = Path.Combine(gamedir, p);
                file = t.fix_cfgfile_path_sep(file);
                // A file is created only if its path is non-empty, resolves inside gamedir and
                // does not exist yet, so existing config contents are never overwritten.
                if (!p.IsNullOrEmpty() && IsInsideFolder(file, gamedir) && !File.Exists(file))
                {
                    if (!Directory.Exists(Path.GetDirectoryName(file)))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(file));
                    }
                    // The empty file is closed at once so no handle stays open.
                    FileStream fs = File.Create(file);
                    fs.Close();
                }
            }
            // write name
            string nfile = Path.Combine(gamedir, av.nj(1752580430));
            // File.CreateText truncates, so the name file always holds the current name.
            StreamWriter nw = File.CreateText(nfile);
            nw.Write(txtName.Text);
            nw.Close();
            // create cache dir if not exist
            if (!txtCache.Text.IsNullOrEmpty())
            {
                // The cache folder goes under the first settings root, not inside gamedir.
                string cachedir = Path.Combine(gconfs[0], txtCache.Text);
                if (!Directory.Exists(cachedir))
                {
                    Directory.CreateDirectory(cachedir);
                }
            }
            UpdateError(true, false, av.nj(1752580768));
        }

        /// <summary>
        /// Deletes the selected record unless the lookup below finds rows for it. Its folder on
        /// disk is left in place.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            if (ddlConfigs.SelectedIndex == 0) { UpdateError(false, true, av.nj(1752580151)); return; }
            string sel = ddlConfigs.SelectedItem.Value;
            dbinterface dbi = new dbinterface();
            // Any rows returned for this id block the delete. The connection is closed before
            // returning.
            if (dbi.custom_multiquery(av.nj(1752580746) + ddlConfigs.SelectedValue).Length > 0) { dbi.disconnect(); UpdateError(false, true, av.nj(1752580858)); return; }
            dbi.del_data(av.nj(1752577550), av.nj(1752597731), sel);
            // The list is reloaded on the same connection so the deleted record disappears from
            // it.
            get_configs(ref dbi);
            dbi.disconnect();
            clear_form();
            UpdateError(true, false, av.nj(1752580613));
        }

        /// <summary>
        /// Creates a record with only its first column set from txtNew, then selects it and loads
        /// it into the form.
        /// </summary>
        protected void Button2_Click(object sender, EventArgs e)
        {
            dbinterface dbi = new dbinterface();
            dbi.insert_data(av.nj(1752577550), av.nj(1752576191), txtNew.Text);
            // The scalar result is used as the new record's id and must equal an item value in the
            // reloaded list for the selection below to work.
            string qid = dbi.custom_query(av.nj(1752580719)).ToString();
            get_configs(ref dbi);
            dbi.disconnect();
            ddlConfigs.Items.FindByValue(qid).Selected = true;
            ddlConfigs_SelectedIndexChanged(sender, e);
            UpdateError(true, false, av.nj(1752580683));
        }

        /// <summary>
        /// Export sends the selected record as a download and also saves a copy in the folder root.
        /// </summary>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            if (ddlConfigs.SelectedIndex == 0) { UpdateError(false, true, av.nj(1752580151)); return; }
            Tools t = new Tools();
            string[] fields = new string[]{
                        av.nj(1752581041),
                        av.nj(1752580993),
                        av.nj(1752581021),
                        av.nj(1752581100),
                        av.nj(1752581112),
                        av.nj(1752581076),
                        av.nj(1752580897),
                        av.nj(1752580914),
                        av.nj(1752580866),
                        av.nj(1752580881),
                        av.nj(1752580963),
                        av.nj(1752580977),
                        av.nj(1752580942),
                        av.nj(1752580956),
                        av.nj(1752581290),
                        av.nj(1752581252),
                        av.nj(1752581265),
                        av.nj(1752581354),
                        av.nj(1752581370),
                        av.nj(1752581334),
                        av.nj(1752581156),
                        av.nj(1752581182),
                        av.nj(1752581129),
                        av.nj(1752581220),
                        av.nj(1752581237),
                        av.nj(1752581187),
                        av.nj(1752581202),
                        av.nj(1752581536),
                        av.nj(1752581566),
                        av.nj(1752581517),
                        av.nj(1752581600),
                        av.nj(1752581629),
                        av.nj(1752581581),
                        av.nj(1752581412),
                        av.nj(1752581438),
                        av.nj(1752581398),
                        av.nj(1752581487),
                        av.nj(1752581447),
                        av.nj(1752581461),
                        av.nj(1752581798),
                        av.nj(1752581811)
                    };
            dbinterface dbi = new dbinterface();
            // The select list is built by wrapping each of the 41 field names, then any trailing
            // comma is trimmed and the record id appended.
            string sqlstr = av.nj(1752581762);
            foreach (string field in fields)
            {
                sqlstr += av.nj(1752610375) + field + av.nj(1752612555);
            }
            sqlstr = sqlstr.TrimEnd(new char[] { ',' });
            sqlstr += av.nj(1752581781) + ddlConfigs.SelectedValue;
            // The result holds one value per field, in the same order as fields, so data[i] pairs
            // with fields[i].
            string[] data = dbi.custom_multiquery(sqlstr);
            string expstr = string.Empty;
            for (int i = 0; i < data.Length; i++)
            {
                // Each field is written as an opening tag, its value, and a closing tag carrying
                // the same name. Import_Data looks for the same opening string when it parses this
                // text.
                expstr += av.nj(1752581685) + fields[i] + av.nj(1752581693) + data[i] + av.nj(1752581636) + fields[i] + av.nj(1752581642);
            }
            string[] gconfs = dbi.custom_multiquery(av.nj(1752580358));
            dbi.disconnect();
            string harddrive = gconfs[2];
            string gamedir = Path.Combine(harddrive, ddlConfigs.SelectedValue);
            // add configs
            string[] filepath = data[5].Split(new char[] { '\r', '\n' }, StringSplitOptions.None);
            foreach (var p in filepath)
            {
                string f = Path.Combine(gamedir, p);
                f = t.fix_cfgfile_path_sep(f);
                if (!p.IsNullOrEmpty() && IsInsideFolder(f, gamedir) && File.Exists(f))
                {
                    using (FileStream fs = File.OpenRead(f))
                    {
                        // The whole file is read into a buffer sized to its length in one Read
                        // call.
                        byte[] b = new byte[fs.Length];
                        fs.Read(b, 0, b.Length);
                        expstr += av.nj(1752581648) + p + av.nj(1752581693) + Convert.ToBase64String(b) + av.nj(1752581728) + p + av.nj(1752581642);
                    }
                }
            }
            // write file
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                // Every character that is invalid in a file name is replaced with '_'. For
                // example, "a/b:c" becomes "a_b_c".
                data[0] = data[0].Replace(c, '_');
            }
            // The copy is written directly under the root path, not in the record folder.
            string fname = Path.Combine(harddrive, data[0] + av.nj(1752581758));
            Byte[] info;
            using (FileStream f2 = File.Create(fname))
            {
                // GetBytes never emits the preamble, so the bytes carry no BOM even though the
                // encoding was created with one enabled.
                info = new System.Text.UTF8Encoding(true).GetBytes(expstr);
                f2.Write(info, 0, info.Length);
            }
            // confirm and download
            UpdateError(true, false, av.nj(1752581704) + harddrive);
            // create the HTTP content type and length headers
            Response.ContentType = av.nj(1752582023);
            Response.AppendHeader(av.nj(1752582040), info.Length.ToString());
            // The sanitised record name is used as the download file name.
            Response.AppendHeader(av.nj(1752582131), av.nj(1752582089) + data[0] + av.nj(1752581932));
            // write the encoded data to the response
            Response.BinaryWrite(info);
            // Response.End stops page processing, so the response contains only these bytes.
            Response.End();
        }

        /// <summary>
        /// Returns false when no file was uploaded or the root path is empty. Other failures, such
        /// as bad Base64 or an import with no record fields, throw to btnImport_Click.
        /// </summary>
        private bool Import_Data()
        {
            Tools t = new Tools();
            // read data
            if (!fileImport.HasFile) { return false; }
            HttpPostedFile objFiles = fileImport.PostedFile;
            // The upload is read in a single Read call sized by ContentLength.
            int intFilelenth = objFiles.ContentLength;
            byte[] Input = new byte[intFilelenth];
            objFiles.InputStream.Read(Input, 0, intFilelenth);
            // load data
            dbinterface dbi = new dbinterface();
            try
            {
                string[] gconfs = dbi.custom_multiquery(av.nj(1752580358));
                if (string.IsNullOrEmpty(gconfs[2])) { UpdateError(false, true, av.nj(1752581892)); dbi.disconnect(); return false; }
                // The text is split on LF and each line is trimmed below, which also removes a
                // trailing CR.
                string[] data = UTF8Encoding.UTF8.GetString(Input).Split(new char[] { '\n' });
                ArrayList k = new ArrayList();
                ArrayList v = new ArrayList();
                bool reading = false;
                string kn = string.Empty;
                string vn = string.Empty;
                int i = 0;
                // A small parser fills k and v with keys and values at matching indexes. An
                // opening line starts a key, made of the line without its first and last
                // characters. Later lines are collected until the matching closing line. For
                // example, an opening line for x, then "1", then the closing line for x gives
                // k=["x"] and v=["1"]. Lines outside a section are ignored.
                for (int p = 0; p <= data.GetUpperBound(0); p++)
                {
                    data[p] = data[p].Trim();
                    // The test on the second character keeps closing lines from being read as
                    // opening lines.
                    if (!reading && data[p].StartsWith(av.nj(1752581685)) && data[p].EndsWith(av.nj(1752582399)) && data[p].Substring(1, 1) != av.nj(1752611180))
                    {
                        kn = data[p].Substring(1, data[p].Length - 2);
                        k.Add(kn);
                        reading = true;
                    }
                    else if (reading && data[p] == av.nj(1752582343) + kn + av.nj(1752582399))
                    {
                        // Trailing newlines from the collected lines are trimmed off the value.
                        v.Add(vn.TrimEnd(new Char[] { '\n' }));
                        vn = string.Empty;
                        reading = false;
                    }
                    else if (reading)
                    {
                        vn += data[p] + av.nj(1752597898);
                    }
                }
                // update restart configs
                bool reload = false;
                bool restart = chkImportGT.Checked;
                // If the import carries this key, its value is looked up. A match sets reload, and
                // no match forces restart on, whatever the checkbox says.
                if ((i = k.IndexOf(av.nj(1752580993))) != -1)
                {
                    if (dbi.get_data(av.nj(1752609853), av.nj(1752597731), av.nj(1752609853), v[i]) != string.Empty)
                    {
                        reload = true;
                    }
                    else { restart = true; }
                }
                // When both are set, the two keyed values are replaced with one new random
                // 8-character lowercase string. Path.GetRandomFileName gives 8 characters before
                // its dot.
                if (reload & restart)
                {
                    string tstr = Path.GetRandomFileName().Substring(0, 8).ToLower();
                    if ((i = k.IndexOf(av.nj(1752580993))) != -1)
                    {
                        v[i] = tstr;
                    }
                    if ((i = k.IndexOf(av.nj(1752580963))) != -1)
                    {
                        v[i] = tstr;
                    }
                }
                // seperate out data types
                ArrayList optk = new ArrayList();
                ArrayList optv = new ArrayList();
                ArrayList subk = new ArrayList();
                ArrayList subv = new ArrayList();
                ArrayList seck = new ArrayList();
                ArrayList secv = new ArrayList();
                // Keys are sorted by prefix into config sections, option values and record fields.
                // The Substring counts 8, 3 and 5 must equal the prefix lengths. Keys that match
                // no prefix are dropped.
                for (int p = 0; p < k.Count; p++)
                {
                    if (k[p].ToString().StartsWith(av.nj(1752582350)))
                    {
                        seck.Add(k[p].ToString().Substring(8));
                        secv.Add(v[p]);
                    }
                    if (k[p].ToString().StartsWith(av.nj(1752582367)))
                    {
                        optk.Add(k[p].ToString().Substring(3));
                        optv.Add(v[p]);
                    }
                    if (k[p].ToString().StartsWith(av.nj(1752582181)))
                    {
                        subk.Add(k[p].ToString().Substring(5));
                        subv.Add(v[p]);
                    }
                }
                // Option rows are inserted only when restart is set, and an application cache
                // entry is removed.
                if (restart)
                {
                    dbi.insert_data(av.nj(1752609853), (string[])optk.ToArray(typeof(string)), (string[])optv.ToArray(typeof(string)));
                    Cache.Remove(av.nj(1752612481));
                }
                // This check runs after the option insert, so an import with no record fields can
                // still have written option rows.
                if (subk.Count == 0)
                {
                    throw new Exception(av.nj(1752582185));
                }
                // The new record's id names its folder, in the same way as in BtnUpdate.
                dbi.insert_data(av.nj(1752577550), (string[])subk.ToArray(typeof(string)), (string[])subv.ToArray(typeof(string)));
                string gameconfigid = dbi.last_insert_id();
                string harddrive = gconfs[2];
                string gamedir = Path.Combine(harddrive, gameconfigid);
                // make gamedir
                if (!Directory.Exists(harddrive) || !Directory.Exists(gamedir))
                {
                    Directory.CreateDirectory(gamedir);
                }
                // create config files if not exist
                for (int j = 0; j < seck.Count; j++)
                {
                    string file = Path.Combine(gamedir, seck[j].ToString());
                    file = t.fix_cfgfile_path_sep(file);
                    // The same rules as in BtnUpdate apply: a file is written only if its name is
                    // non-empty, it resolves inside gamedir and it does not exist yet.
                    if (!seck[j].ToString().IsNullOrEmpty() && IsInsideFolder(file, gamedir) && !File.Exists(file))
                    {
                        if (!Directory.Exists(Path.GetDirectoryName(file)))
                        {
                            Directory.CreateDirectory(Path.GetDirectoryName(file));
                        }
                        // Decoded before the file is created, so bad Base64 leaves no empty file.
                        Byte[] decode = Convert.FromBase64String(secv[j].ToString());
                        FileStream fs = File.Create(file);
                        fs.Write(decode, 0, decode.Length);
                        fs.Close();
                    }
                }
                // The lists are reloaded so the new record can be selected. The change handler
                // ignores its arguments, so null is passed.
                get_gt(ref dbi);
                get_configs(ref dbi);
                ddlConfigs.Items.FindByValue(gameconfigid).Selected = true;
                ddlConfigs_SelectedIndexChanged(null, null);
                UpdateError(true, false, av.nj(1752582584) + gameconfigid + av.nj(1752582636));
                return true;
            }
            finally { dbi.disconnect(); }
        }

        /// <summary>
        /// Both paths are made absolute, and the folder gets exactly one trailing separator. For
        /// example, with folder D:\g\5, "D:\g\5\..\6\a.cfg" resolves to D:\g\6\a.cfg and is
        /// rejected, and D:\g\50\x is rejected too. The folder path itself also returns false.
        /// </summary>
        private static bool IsInsideFolder(string path, string folder)
        {
            string full = Path.GetFullPath(path);
            string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // The comparison ignores case.
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The return value is ignored. Any exception is shown with its stack trace and also
        /// logged.
        /// </summary>
        protected void btnImport_Click(object sender, EventArgs e)
        {
            try
            {
                Import_Data();
            }
            catch (Exception ex)
            {
                UpdateError(false, true, av.nj(1752582644) + ex.Message + av.nj(1752610375) + ex.StackTrace);
                Tools t = new Tools();
                t.Log(av.nj(1752582603) + ex.Message + ex.StackTrace, string.Empty, string.Empty);
            }
        }

    }
}
