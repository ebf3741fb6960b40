/*
 * Lets an admin edit three text files beside the page, a menu file in another mapped folder, and
 * theme settings kept through dbinterface, application state and session state. Page_Load first
 * checks two session entries and redirects when either is missing or the second does not match a
 * fixed value. It then registers an editor script for three text boxes on every request. Only the
 * first, non-postback request fills the theme list and loads the file contents into the text
 * boxes. The postback handlers write those boxes back, store the chosen theme, or save the themes
 * flag.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;

using System.Text;
using System.Security.Cryptography;
using System.IO.Compression;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GartaTec
{
    public partial class adminhdrftr : System.Web.UI.Page
    {
        /// <summary>
        /// Runs on every request; the access checks and the script registration come before the
        /// postback return, so they also apply to button posts.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Redirect with true ends the response, so a session without this entry never reaches
            // the code below.
            if (Session[Encoding.Unicode.GetString(new byte[] { 80, 8, 90, 88, 82 })] == null)
            {
                Response.Redirect(Encoding.Unicode.GetString(new byte[] { 68, 0, 58, 0, 42, 0, 79, 0, 37, 0, 65, 0, 37, 0, 45, 0, 37, 0, 55, 0, 69, 0, 42, 0, 58, 0, 68, 0, 58 }), true);
            }
            // This Redirect overload also ends the response, so the ToString call on the next line
            // never runs on a null entry.
            if (Session[Encoding.Unicode.GetString(new byte[] { 22, 9, 94, 90, 85 })] == null) { Response.Redirect(Encoding.Unicode.GetString(new byte[] { 68, 0, 58, 0, 42, 0, 79, 0, 37, 0, 65, 0, 37, 0, 45, 0, 37, 0, 55, 0, 69, 0, 42, 0, 66, 0, 33, 0, 66, 0, 61 })); }
            // The entry's string form must equal a fixed value; any other value is sent to the
            // same page as the missing case.
            if (Session[Encoding.Unicode.GetString(new byte[] { 22, 9, 94, 90, 85 })].ToString() != Encoding.Unicode.GetString(new byte[] { 68, 0, 0, 0, 0, 0 }))
            {
                Response.Redirect(Encoding.Unicode.GetString(new byte[] { 68, 0, 58, 0, 42, 0, 79, 0, 37, 0, 65, 0, 37, 0, 45, 0, 37, 0, 55, 0, 69, 0, 42, 0, 66, 0, 33, 0, 66, 0, 61 }));
            }

            Tools t = new Tools();
            // Tools.tiny_mce gets the client IDs of txtHdr, txtFtr and txtLogin and returns the
            // script text. The key is fixed, so a second registration in the same request is
            // ignored by ClientScript.
            ClientScript.RegisterStartupScript(this.ToString().GetType(), Encoding.Unicode.GetString(new byte[] { 230, 9, 217, 0, 16, 13 }), t.tiny_mce(new string[] {

                txtHdr.ClientID,
                txtFtr.ClientID,
                txtLogin.ClientID

            }));


            // On postback the text boxes keep the user's edits from view state; reloading the
            // files here would overwrite those edits before the click handlers save them.
            if (this.Page.IsPostBack) { return; }

            // The theme list is filled before any file is read, so an exception in setThemes, such
            // as a missing theme folder, stops the rest of the load.
            setThemes();

            TextReader tr;
            // The header file lies in the page's own mapped folder (MapPath of an empty string)
            // and must exist, because a missing file throws here; the third file below is checked
            // with File.Exists first.
            tr = new StreamReader(MapPath(String.Empty) + Path.DirectorySeparatorChar + (Encoding.Unicode.GetString(new byte[] { 72, 0, 61, 0, 47 }) + "." + Encoding.Unicode.GetString(new byte[] { 41, 0, 47, 0, 76, 0, 69 })));
            txtHdr.Text = tr.ReadToEnd();
            tr.Close();

            tr = new StreamReader(MapPath(String.Empty) + Path.DirectorySeparatorChar + (Encoding.Unicode.GetString(new byte[] { 47, 0, 62, 0, 41, 0, 47 }) + "." + Encoding.Unicode.GetString(new byte[] { 41, 0, 47, 0, 76, 0, 69 })));
            txtFtr.Text = tr.ReadToEnd();
            tr.Close();

            // The third file is optional: when it does not exist, txtLogin stays empty, and
            // btnSave2_Click creates it on the first save.
            if (File.Exists(MapPath(String.Empty) + Path.DirectorySeparatorChar + (Encoding.Unicode.GetString(new byte[] { 71, 0, 39, 0, 41, 0, 35 }) + "." + Encoding.Unicode.GetString(new byte[] { 41, 0, 47, 0, 76, 0, 69 }))))
            {
                tr = new StreamReader(MapPath(String.Empty) + Path.DirectorySeparatorChar + (Encoding.Unicode.GetString(new byte[] { 71, 0, 39, 0, 41, 0, 35 }) + "." + Encoding.Unicode.GetString(new byte[] { 41, 0, 47, 0, 76, 0, 69 })));
                txtLogin.Text = tr.ReadToEnd();
                tr.Close();
            }

            // The menu path combines a mapped folder with a fixed relative name; btnSave2_Click
            // builds the same expression, so the two must change together.
            var menuPath = Path.Combine(MapPath(Encoding.Unicode.GetString(new byte[] { 215, 3, 0, 0, 108, 0, 233, 5, 251, 0, 183, 0, 229, 0, 3, 1, 81, 0, 184, 4, 68, 3, 12, 0, 95, 0, 245, 0, 217, 0, 144, 1, 161, 1, 111, 0, 232, 0, 0, 0, 226, 0, 231, 0, 166, 0 })), Encoding.Unicode.GetString(new byte[] { 71, 0, 47, 0, 33, 0, 84, 0, 39, 0, 52, 0, 55, 0, 59, 0, 58, 0, 61, 0, 47, 0, 33, 0, 66, 0, 41, 0, 62, 0, 35, 0, 47, 0, 42, 0, 54, 0, 47, 0, 33, 0, 41, 0, 76, 0, 69, 0, 69, 0, 69, 0, 37 }));
            if (File.Exists(menuPath))
            {
                // A read error is shown in txtMenu, after a fixed prefix, instead of failing the
                // page; the using block closes the reader in both cases.
                try
                {
                    using (tr = new StreamReader(menuPath))
                        txtMenu.Text = tr.ReadToEnd();
                }
                catch (Exception ex)
                {
                    txtMenu.Text = Encoding.Unicode.GetString(new byte[] { 54, 0, 73, 0, 65, 0, 56, 0, 49, 0, 62, 0, 41, 0, 58, 0, 37, 0, 79, 0, 39, 0, 62, 0, 79, 0, 33, 0, 61, 0, 0, 0 }) + ex.Message;
                }
            }
            else
            {
                // When the menu file is missing, the box gets two fixed texts, and btnSave2_Click
                // does not create the file either, so the menu can only be edited once the file
                // exists.
                txtMenu.Text = Encoding.Unicode.GetString(new byte[] { 215, 3, 32, 0, 97, 0, 244, 0, 247, 0, 222, 0, 33, 1, 72, 3, 156, 5, 236, 0, 194, 0, 53, 1, 235, 0, 58, 0, 0, 0 }) + Encoding.Unicode.GetString(new byte[] { 54, 0, 39, 0, 65, 0, 54, 0, 65, 0, 35, 0, 65, 0, 96, 0, 41, 0, 39, 0, 33, 0, 65, 0, 104, 0, 72, 0, 61, 0, 39, 0, 65, 0, 41, 0, 76, 0, 69, 0, 33, 0, 47, 0, 62, 0, 79, 0, 55, 0, 72, 0, 33, 0, 0, 0 });
            }
        }

        /// <summary>
        /// Rebuilds ddlThemes from the files that match a fixed pattern in a mapped folder, then
        /// reads two settings to set chkThemes and preselect the stored theme. An item's text is
        /// the file name cut at its first dot, and its value is a fixed prefix plus the full file
        /// name. For example, x.y.z gives GetFileNameWithoutExtension x.y, so the text is x and the
        /// value is the prefix plus x.y.z.
        /// </summary>
        public void setThemes() {
            // Clearing first keeps repeated calls from adding duplicate items.
            ddlThemes.Items.Clear();
            string p = Server.MapPath(Encoding.Unicode.GetString(new byte[] { 103, 3, 254, 5, 0, 0, 252, 4, 6, 3, 6, 2, 219, 0, 144, 1, 253, 0, 66, 0, 178, 0 }));
            string[] files = Directory.GetFiles(p, Encoding.Unicode.GetString(new byte[] { 215, 3, 144, 4, 182, 0, 106, 2, 12, 0, 37, 0, 87, 0, 69, 0, 72, 0, 68, 0, 37, 0, 52, 0, 69, 0, 18, 1, 186, 0 }));
            for (int i = 0; i < files.Length; i++)
            {
                ddlThemes.Items.Add(new ListItem(Path.GetFileNameWithoutExtension(files[i]).Split('.')[0], Encoding.Unicode.GetString(new byte[] { 68, 0, 131, 0, 70, 11, 46, 15, 167, 0, 94, 0, 177, 0, 75, 0, 80, 1, 212, 0 }) + Path.GetFileName(files[i])));
            }

            var d = new dbinterface();
            // Both reads pass the same first three arguments and differ only in the last one. The
            // stored theme is selected only when s equals an item value exactly, including the
            // prefix added to each value.
            object s = d.get_data(Encoding.Unicode.GetString(new byte[] { 239, 3, 252, 3, 187, 0, 231, 2, 97, 0 }), Encoding.Unicode.GetString(new byte[] { 177, 3, 28, 1, 224, 0, 73, 7, 198, 0 }), Encoding.Unicode.GetString(new byte[] { 200, 3, 111, 0, 249, 0, 206, 0, 45, 0, 25, 0, 243, 0, 198, 0 }), Encoding.Unicode.GetString(new byte[] { 215, 3, 144, 4, 236, 0, 49, 0, 39, 0, 56, 1, 99, 0 }));
            object h = d.get_data(Encoding.Unicode.GetString(new byte[] { 239, 3, 252, 3, 187, 0, 231, 2, 97, 0 }), Encoding.Unicode.GetString(new byte[] { 177, 3, 28, 1, 224, 0, 73, 7, 198, 0 }), Encoding.Unicode.GetString(new byte[] { 200, 3, 111, 0, 249, 0, 206, 0, 45, 0, 25, 0, 243, 0, 198, 0 }), Encoding.Unicode.GetString(new byte[] { 206, 3, 223, 0, 207, 0, 3, 1, 237, 0 }));
            // An empty stored flag becomes the text of false, so Convert.ToBoolean gets a value it
            // can parse.
            if ((string)h == string.Empty) { h = false.ToString();}
            // Text that Convert.ToBoolean cannot parse, such as yes, throws a FormatException, and
            // the catch falls back to unchecked.
            try
            {
                chkThemes.Checked = Convert.ToBoolean(h);
            }
            catch
            {
                chkThemes.Checked = false;
            }
            // The connection is closed before the selection step, which does not use the database.
            d.disconnect();
            // FindByValue returns null when no item matches s; the empty catch absorbs the
            // resulting exception and leaves the list's default selection.
            try
            {
                ddlThemes.Items.FindByValue((string)s).Selected = true;
            }
            catch
            {
            }
        }

        protected void btnSave_Click(object sender, ImageClickEventArgs e)
        {

        }

        /// <summary>
        /// Overwrites the header, footer and login files with the current box contents; the false
        /// argument truncates rather than appends, and it creates a missing file.
        /// </summary>
        protected void btnSave2_Click(object sender, EventArgs e)
        {
            TextWriter tw;
            tw = new StreamWriter(MapPath(String.Empty) + Path.DirectorySeparatorChar + (Encoding.Unicode.GetString(new byte[] { 72, 0, 61, 0, 47 }) + "." + Encoding.Unicode.GetString(new byte[] { 41, 0, 47, 0, 76, 0, 69 })), false);
            tw.Write(txtHdr.Text);
            tw.Close();


            tw = new StreamWriter(MapPath(String.Empty) + Path.DirectorySeparatorChar + (Encoding.Unicode.GetString(new byte[] { 47, 0, 62, 0, 41, 0, 47 }) + "." + Encoding.Unicode.GetString(new byte[] { 41, 0, 47, 0, 76, 0, 69 })), false);
            tw.Write(txtFtr.Text);
            tw.Close();

            tw = new StreamWriter(MapPath(String.Empty) + Path.DirectorySeparatorChar + (Encoding.Unicode.GetString(new byte[] { 71, 0, 39, 0, 41, 0, 35 }) + "." + Encoding.Unicode.GetString(new byte[] { 41, 0, 47, 0, 76, 0, 69 })), false);
            tw.Write(txtLogin.Text);
            tw.Close();

            // This is the same menu path that Page_Load reads.
            string p = Path.Combine(MapPath(Encoding.Unicode.GetString(new byte[] { 215, 3, 0, 0, 108, 0, 233, 5, 251, 0, 183, 0, 229, 0, 3, 1, 81, 0, 184, 4, 68, 3, 12, 0, 95, 0, 245, 0, 217, 0, 144, 1, 161, 1, 111, 0, 232, 0, 0, 0, 226, 0, 231, 0, 166, 0 })), Encoding.Unicode.GetString(new byte[] { 71, 0, 47, 0, 33, 0, 84, 0, 39, 0, 52, 0, 55, 0, 59, 0, 58, 0, 61, 0, 47, 0, 33, 0, 66, 0, 41, 0, 62, 0, 35, 0, 47, 0, 42, 0, 54, 0, 47, 0, 33, 0, 41, 0, 76, 0, 69, 0, 69, 0, 69, 0, 37 }));
            if (File.Exists(p))
            {
                try
                {
                    // Only an existing menu file is overwritten. The cache entry is removed only
                    // after the write succeeds; a failed write leaves it in place and puts the
                    // exception message, after a fixed prefix, into txtMenu.
                    using (tw = new StreamWriter(p))
                        tw.Write(txtMenu.Text);
                    Cache.Remove(Encoding.Unicode.GetString(new byte[] { 71, 0, 47, 0, 33, 0, 84, 0, 39, 0, 52, 0, 55, 0, 59, 0, 58, 0, 61, 0, 47, 0, 33, 0, 0, 0 }));
                }
                catch (Exception ex) { txtMenu.Text = Encoding.Unicode.GetString(new byte[] { 0, 0, 44, 0, 33, 0, 44, 0, 47, 0, 31, 0, 41, 0, 39, 0, 33, 0, 62, 0, 41, 0, 23, 0 }) + ex.Message; }

            }
            else {
                // A missing menu file gets the same two texts Page_Load shows, and nothing is
                // created.
                txtMenu.Text = Encoding.Unicode.GetString(new byte[] { 215, 3, 32, 0, 97, 0, 244, 0, 247, 0, 222, 0, 33, 1, 72, 3, 156, 5, 236, 0, 194, 0, 53, 1, 235, 0, 58, 0, 0, 0 }) + Encoding.Unicode.GetString(new byte[] { 54, 0, 39, 0, 65, 0, 54, 0, 65, 0, 35, 0, 65, 0, 96, 0, 41, 0, 39, 0, 33, 0, 65, 0, 104, 0, 72, 0, 61, 0, 39, 0, 65, 0, 41, 0, 76, 0, 69, 0, 33, 0, 47, 0, 62, 0, 79, 0, 55, 0, 72, 0, 33, 0, 0, 0 });
            }
        }

        /// <summary>
        /// Stores the selected value in a session entry and redirects; nothing goes to the database
        /// or application state, so the choice lasts only for that session.
        /// </summary>
        protected void btnPreview_Click(object sender, EventArgs e)
        {
            Session[Encoding.Unicode.GetString(new byte[] { 206, 3, 61, 0, 46, 0, 41, 0, 56, 0, 34, 0 })] = ddlThemes.SelectedItem.Value;
            Response.Redirect(Encoding.Unicode.GetString(new byte[] { 0, 0, 76, 0, 76, 0, 35, 0, 47, 0, 58, 0, 40, 0, 47, 0, 33, 0, 28, 0, 37, 0, 34, 0, 31, 0, 37, 0, 86, 0, 40, 0, 47, 0, 33, 0, 115, 0, 51, 0, 76, 0, 74, 0, 62, 0, 47, 0, 41, 0, 76, 0, 32, 0 }));
        }

        protected void btnApplyTheme_Click(object sender, EventArgs e)
        {
            var d = new dbinterface();
            // Joins fixed query text around the selected value and doubles each single quote so
            // the quote stays inside the string literal; for example, it's becomes it''s.
            d.custom_query(Encoding.Unicode.GetString(new byte[] { 156, 1, 244, 1, 250, 0, 241, 1, 197, 0, 96, 0, 196, 0, 94, 0, 111, 2, 122, 0, 111, 0 }) + ddlThemes.SelectedItem.Value.Replace("'", "''") + Encoding.Unicode.GetString(new byte[] { 6, 0, 143, 0, 171, 0, 130, 0, 158, 0, 239, 0, 195, 0 }));
            d.disconnect();
        }

        protected void ddlThemes_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Clears the session entry that btnPreview_Click sets and stores the selected value three
        /// ways: through dbinterface, in an application entry, and in a file. When the file is
        /// missing or cannot be written, a fixed fallback value goes into the application entry.
        /// </summary>
        protected void btnDefaultTheme_Click(object sender, EventArgs e)
        {
            Tools t = new Tools();
            Session[Encoding.Unicode.GetString(new byte[] { 206, 3, 61, 0, 46, 0, 41, 0, 56, 0, 34, 0 })] = null;
            string filepath = Path.Combine(MapPath(Encoding.Unicode.GetString(new byte[] { 215, 3, 0, 0, 108, 0, 233, 5, 251, 0, 183, 0, 229, 0, 3, 1, 81, 0, 184, 4, 68, 3, 12, 0, 95, 0, 245, 0, 217, 0, 144, 1, 161, 1, 111, 0, 232, 0, 0, 0, 226, 0, 231, 0, 166, 0 })), Encoding.Unicode.GetString(new byte[] { 47, 0, 41, 0, 72, 0, 47, 0, 74, 0, 31, 0, 47, 0, 33, 0, 35, 0, 76, 0, 41, 0, 34, 0, 31, 0, 76, 0, 54, 0, 72, 0, 39, 0, 33, 0, 85, 0 }));

            var d = new dbinterface();
            // Passes the same four arguments that setThemes uses for its first read, with the
            // selected value inserted third.
            d.update_data(Encoding.Unicode.GetString(new byte[] { 239, 3, 252, 3, 187, 0, 231, 2, 97, 0 }), Encoding.Unicode.GetString(new byte[] { 177, 3, 28, 1, 224, 0, 73, 7, 198, 0 }), ddlThemes.SelectedItem.Value, Encoding.Unicode.GetString(new byte[] { 200, 3, 111, 0, 249, 0, 206, 0, 45, 0, 25, 0, 243, 0, 198, 0 }), Encoding.Unicode.GetString(new byte[] { 215, 3, 144, 4, 236, 0, 49, 0, 39, 0, 56, 1, 99, 0 }));
            d.disconnect();
            // This is set before the file write; on a write failure or a missing file, the same
            // entry is overwritten with a fixed fallback value.
            Application[Encoding.Unicode.GetString(new byte[] { 156, 1, 66, 0, 238, 0, 25, 1, 0, 0, 68, 0, 39, 1, 0, 0, 39, 0, 78, 0, 6, 1, 85, 0, 206, 1, 13, 0, 132, 0, 0, 0, 108, 0, 18, 0, 118, 0, 157, 1, 0, 0, 149, 0, 161, 0, 10, 0 })] = ddlThemes.SelectedItem.Value;
            
            if (File.Exists(filepath))
            {
                try
                {
                    // Only an existing file is rewritten, and WriteLine adds a line break after
                    // the value.
                    using (TextWriter tw = new StreamWriter(filepath))
                        tw.WriteLine(ddlThemes.SelectedItem.Value);
                }
                catch (Exception ex)
                {
                    // Logs the exception message after a fixed prefix; the two further arguments
                    // are empty strings.
                    t.Log(Encoding.Unicode.GetString(new byte[] { 133, 0, 114, 0, 101, 0, 170, 6, 134, 0, 18, 0, 186, 0, 0, 0 }) + ex.Message, String.Empty, String.Empty);
                    Application[Encoding.Unicode.GetString(new byte[] { 156, 1, 66, 0, 238, 0, 25, 1, 0, 0, 68, 0, 39, 1, 0, 0, 39, 0, 78, 0, 6, 1, 85, 0, 206, 1, 13, 0, 132, 0, 0, 0, 108, 0, 18, 0, 118, 0, 157, 1, 0, 0, 149, 0, 161, 0, 10, 0 })] = Encoding.Unicode.GetString(new byte[] { 161, 0, 102, 0, 156, 0, 193, 0, 244, 0, 71, 0, 202, 0 });
                }
            }
            else
            {
                t.Log(Encoding.Unicode.GetString(new byte[] { 194, 0, 117, 0, 195, 0, 207, 0, 31, 0, 10, 0, 136, 0, 0, 0, 0, 0, 247, 4, 132, 0, 148, 0, 228, 1, 0, 0, 231, 0, 25, 0, 80, 0, 227, 0, 238, 0, 0, 0, 109, 0, 208, 0, 242, 0 }), String.Empty, String.Empty);
                Application[Encoding.Unicode.GetString(new byte[] { 156, 1, 66, 0, 238, 0, 25, 1, 0, 0, 68, 0, 39, 1, 0, 0, 39, 0, 78, 0, 6, 1, 85, 0, 206, 1, 13, 0, 132, 0, 0, 0, 108, 0, 18, 0, 118, 0, 157, 1, 0, 0, 149, 0, 161, 0, 10, 0 })] = Encoding.Unicode.GetString(new byte[] { 161, 0, 102, 0, 156, 0, 193, 0, 244, 0, 71, 0, 202, 0 });
            }
        }

        /// <summary>
        /// Saves the box state with the same arguments that setThemes uses for its second read. The
        /// value is stored as a bool, and setThemes reads it back through Convert.ToBoolean. It is
        /// also kept as a bool in an application entry that is separate from the theme entry.
        /// </summary>
        protected void chkThemes_CheckedChanged(object sender, EventArgs e)
        {
            var d = new dbinterface();
            d.update_data(Encoding.Unicode.GetString(new byte[] { 239, 3, 252, 3, 187, 0, 231, 2, 97, 0 }), Encoding.Unicode.GetString(new byte[] { 177, 3, 28, 1, 224, 0, 73, 7, 198, 0 }), chkThemes.Checked, Encoding.Unicode.GetString(new byte[] { 200, 3, 111, 0, 249, 0, 206, 0, 45, 0, 25, 0, 243, 0, 198, 0 }), Encoding.Unicode.GetString(new byte[] { 206, 3, 223, 0, 207, 0, 3, 1, 237, 0 }));
                        
            d.disconnect();
            Application[Encoding.Unicode.GetString(new byte[] { 148, 1, 81, 0, 197, 0, 241, 1, 0, 0, 78, 0, 10, 1, 0, 0, 88, 0, 106, 0, 240, 0, 62, 0, 104, 0, 190, 1, 7, 0, 119, 0, 0, 0, 104, 0, 20, 0, 230, 0, 147, 1, 0, 0, 140, 0, 129, 0, 34, 0 })] = chkThemes.Checked;
        }
    }


}
