/*
 * Checks one stored server definition and its directories, then reports the results in
 * txtToolStatus. Page_Load applies the same two session checks as the header page, fills ddlSdefid
 * on the first request, then calls checkInstall on every request. checkInstall gets the shared
 * dbinterface by ref, and Page_Load closes it in a finally block. checkInstall reads eight values
 * for the selected id and appends one message per check. It creates missing directories through
 * Tools and may rewrite one stored value. Last, it prepends a summary chosen by cont, which any
 * failing check clears.
 */
using System;
using System.Data;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.IO;
using System.Web.Hosting;
using System.Security.Cryptography;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using WebSocketSharp;

namespace GartaTec
{
    public partial class admininstaller : System.Web.UI.Page
    {


        /// <summary>
        /// Same order as the header page, but a missing second entry goes to a different page, and
        /// a wrong value uses Server.Transfer, which runs the target without changing the browser's
        /// address and also ends this response.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session[Encoding.Unicode.GetString(new byte[] { 80, 8, 90, 88, 82 })] == null)
            {
                Response.Redirect(Encoding.Unicode.GetString(new byte[] { 68, 0, 58, 0, 42, 0, 79, 0, 37, 0, 65, 0, 37, 0, 45, 0, 37, 0, 55, 0, 69, 0, 42, 0, 58, 0, 68, 0, 58 }), true);
            }
            // Redirect with true ends the response, so the ToString call below never runs on a
            // null entry.
            if (Session[Encoding.Unicode.GetString(new byte[] { 22, 9, 94, 90, 85 })] == null) { Response.Redirect(Encoding.Unicode.GetString(new byte[] { 68, 0, 58, 0, 42, 0, 79, 0, 37, 0, 65, 0, 37, 0, 45, 0, 37, 0, 55, 0, 69, 0, 42, 0, 21, 1, 96, 0, 163, 0 }), true); }
            if (Session[Encoding.Unicode.GetString(new byte[] { 22, 9, 94, 90, 85 })].ToString() != Encoding.Unicode.GetString(new byte[] { 68, 0, 0, 0, 0, 0 }))
            {
                Server.Transfer(Encoding.Unicode.GetString(new byte[] { 68, 0, 58, 0, 42, 0, 79, 0, 37, 0, 65, 0, 37, 0, 45, 0, 37, 0, 55, 0, 69, 0, 42, 0, 21, 1, 96, 0, 163, 0 }));
            }

            // One connection per request. It is passed by ref to checkInstall and closed after it
            // returns or throws.
            dbinterface db = new dbinterface();



            // The list is built only on the first request; on postback the items and the selection
            // come from view state, so the chosen id survives a post.
            if (!this.Page.IsPostBack)
            {
                ddlSdefid.Items.Clear();
                // Each element of the returned array is cast to string by the foreach, used as an
                // item value, and passed to a second lookup, so the page makes one extra query per
                // element.
                object[] b = db.get_multidata(Encoding.Unicode.GetString(new byte[] { 156, 1, 208, 1, 219, 0, 33, 1, 160, 0, 247, 0, 52, 0 }), Encoding.Unicode.GetString(new byte[] { 177, 3, 33, 1, 96, 1, 148, 4, 67, 0 }), String.Empty, String.Empty);

                foreach (string s in b)
                {
                    // Item text is the looked-up value, fixed text, s, and more fixed text; the
                    // item value is s alone, which checkInstall parses as an int.
                    ddlSdefid.Items.Add(new ListItem(db.get_data(Encoding.Unicode.GetString(new byte[] { 156, 1, 208, 1, 219, 0, 33, 1, 160, 0, 247, 0, 52, 0 }), Encoding.Unicode.GetString(new byte[] { 177, 3, 155, 5, 197, 0, 247, 0, 74, 0, 247, 1, 80, 0 }), Encoding.Unicode.GetString(new byte[] { 177, 3, 33, 1, 96, 1, 148, 4, 67, 0 }), s) + Encoding.Unicode.GetString(new byte[] { 63, 0, 201, 0, 58, 12, 0, 0, 43, 7, 138, 10, 48, 0, 50, 0, 204, 5, 225, 0, 53, 0, 227, 0, 212, 0, 71, 0 }) + s + Encoding.Unicode.GetString(new byte[] { 11, 0, 194, 0, 205, 1 }), s));
                }
                
                
                
            }

            // Runs on the first request too, so the status appears for the first item without a
            // post; the finally closes the connection even when a check throws.
            try { checkInstall(ref db); }
            finally { db.disconnect(); }
        }
        /// <summary>
        /// db is passed by ref on to each Tools call, so all the checks share the connection that
        /// Page_Load opened.
        /// </summary>
        private void checkInstall(ref dbinterface db)
        {
            // Cleared first because every check below appends to the box with +=.
            txtToolStatus.Text = String.Empty;


            Tools t = new Tools();
            // cont starts true, and every failing check sets it false; it decides the summary text
            // and whether a file is created in destdir.
            bool cont = true;
            // err is filled through ref by the Tools calls and is shared by all of them; each
            // failure message places it between two fixed texts.
            String err = String.Empty;

            // Needs a selected item; with none (no server definitions) there is nothing to check.
            int sdefid;
            if (!int.TryParse(ddlSdefid.SelectedValue, out sdefid)) return;
            // The id goes into the query as a parsed int, so only digits are added. The result is
            // read by position, so the column order in the query must match the eight assignments
            // below; fewer than eight values throw IndexOutOfRangeException.
            string[] z = db.custom_multiquery(Encoding.Unicode.GetString(new byte[] { 54, 0, 30, 7, 0, 0, 155, 1, 134, 6, 186, 0, 81, 0, 66, 0, 41, 2, 230, 11, 115, 1, 174, 3, 153, 1, 194, 3, 160, 0, 81, 0, 252, 1, 245, 0, 144, 0, 204, 0, 39, 0, 81, 0, 156, 0, 82, 0, 124, 0, 54, 0, 61, 0, 88, 0, 96, 0, 32, 0, 138, 0, 46, 1, 18, 0, 166, 1, 32, 2, 81, 0, 54, 0, 241, 0, 66, 0, 161, 0, 208, 1, 245, 0, 174, 1, 16, 0, 108, 0, 63, 0, 0, 0, 212, 0, 121, 0, 203, 0, 160, 0, 191 }) + sdefid.ToString());
            string game_install_dir = z[0];
            string plugin_dir = z[1];
            string plugin_script_type = z[2];
            string mecmd = z[3];
            string chkmecmd = z[4];
            string lastcheck = z[5];
            string destdir = z[6];
            string adminfiles_dir = z[7];
            // This branch only changes the message and leaves cont alone.
            if (plugin_script_type == Encoding.Unicode.GetString(new byte[] { 0, 6, 7, 5, 24, 0, 201, 2, 66, 0, 137, 0, 228, 0, 251, 0 }))
            {
                txtToolStatus.Text += Encoding.Unicode.GetString(new byte[] { 54, 0, 30, 7, 0, 0, 211, 2, 134, 6, 186, 0, 224, 0, 10, 1, 168, 0, 254, 0, 117, 0, 208, 2, 212, 0, 129, 0 });
            }
            else
            {
                txtToolStatus.Text += Encoding.Unicode.GetString(new byte[] { 54, 0, 30, 7, 0, 0, 211, 2, 134, 6, 186, 0, 1, 1, 151, 0, 247, 0, 166, 0, 131, 0, 95, 0 });
            }

            // Only a lastcheck equal to the fixed value passes; any other text, including an empty
            // string, fails the run.
            if (lastcheck == Encoding.Unicode.GetString(new byte[] { 68, 0, 0, 0, 0, 0 }))
            {
                txtToolStatus.Text += Encoding.Unicode.GetString(new byte[] { 54, 0, 30, 7, 0, 0, 155, 1, 214, 7, 124, 0, 112, 0, 11, 1, 118, 0, 105, 0, 223, 1, 8, 0, 93, 0, 95, 0 });
            }
            else
            {
                txtToolStatus.Text += Encoding.Unicode.GetString(new byte[] { 54, 0, 30, 7, 0, 0, 155, 1, 214, 7, 123, 0, 140, 0, 19, 0, 52, 1, 48, 0, 156, 0, 19, 0, 34, 1, 92, 1, 40, 0, 40, 0, 95, 0 });
                cont = false;
            }

            // On failure, err from havesteamcmd is appended between two fixed texts.
            if (t.havesteamcmd(ref db, sdefid, ref err))
            {
                txtToolStatus.Text += Encoding.Unicode.GetString(new byte[] { 54, 0, 30, 7, 0, 0, 155, 1, 134, 6, 186, 0, 222, 0, 170, 0, 36, 1, 111, 0, 230, 0, 75, 0, 213, 0, 48, 0, 141, 0, 12, 0 });
            }
            else
            {
                txtToolStatus.Text += Encoding.Unicode.GetString(new byte[] { 23, 4, 153, 4, 149, 0, 182, 0, 140, 0, 100, 0, 161, 0, 185, 0, 125, 0 }) + err + Encoding.Unicode.GetString(new byte[] { 23, 4, 201, 2, 156, 0, 24, 0, 159, 0, 49, 1, 244, 0, 82, 0, 13, 1, 0, 0, 149, 0, 2, 7, 130, 0, 107, 0, 46, 1 });
                cont = false;
            }

            // The destdir checks run only for the id held in an application entry. Convert.ToInt32
            // turns a missing entry (null) into 0, so then only an id of 0 matches.
            if (sdefid == Convert.ToInt32(Application[Encoding.Unicode.GetString(new byte[] { 177, 3, 254, 6, 45, 1, 19, 0, 18, 0, 181, 0, 28, 0, 145, 0, 112, 0, 211, 0, 225, 0, 177, 0 })]))
            {

                // An empty destdir fails the run, but only for that one id.
                if (destdir != String.Empty)
                {
                    // Every directory check follows the same order: report that it exists,
                    // otherwise try CreateDir, otherwise append err and clear cont.
                    if (t.Direxist(ref db, sdefid, destdir, ref err))
                    {
                        txtToolStatus.Text += Encoding.Unicode.GetString(new byte[] { 54, 0, 30, 7, 0, 0, 167, 3, 132, 0, 93, 0, 130, 0, 119, 0, 146, 0, 214, 1, 207, 0, 63, 0, 255, 0, 162, 0, 235, 0, 221, 0, 112, 1 });
                    }
                    else if (t.CreateDir(ref db, sdefid, destdir, ref err))
                    {
                        txtToolStatus.Text += Encoding.Unicode.GetString(new byte[] { 54, 0, 30, 7, 0, 0, 167, 3, 132, 0, 93, 0, 130, 0, 119, 0, 146, 0, 147, 6, 69, 6, 159, 0, 240, 0, 12, 0, 25, 1, 66, 0, 163, 0 });
                    }
                    else
                    {
                        txtToolStatus.Text += Encoding.Unicode.GetString(new byte[] { 0, 0, 29, 4, 155, 4, 149, 0, 182, 0, 140, 0, 100, 0, 161, 0, 58, 5, 175, 5, 0, 0, 91, 0, 156, 0, 164, 0, 33, 1 }) + err + Encoding.Unicode.GetString(new byte[] { 214, 3, 67, 2, 156, 0, 24, 0, 159, 0, 49, 1, 244, 0, 82, 0, 13, 1, 0, 0, 149, 0, 2, 7, 130, 0, 107, 0, 46, 1 });
                        cont = false;
                    }
                    // The file is created only while every check so far has passed and only when
                    // it does not exist yet, so an existing file keeps its content. This uses the
                    // local file system directly, unlike the Tools calls, which take the server
                    // id.
                    if (cont)
                    {
                        if (!File.Exists(Path.Combine(destdir, Encoding.Unicode.GetString(new byte[] { 59, 0, 41, 0, 34, 0, 45, 0, 73, 0, 70, 0, 66, 0, 76, 0, 56, 0, 78, 0, 56, 0, 72, 0, 33, 0, 0, 0, 4, 0, 170, 0 }))))
                        {
                            StreamWriter sw;
                            // File.CreateText writes UTF-8; the fixed text is written once and the
                            // writer is closed.
                            sw = File.CreateText(Path.Combine(destdir, Encoding.Unicode.GetString(new byte[] { 59, 0, 41, 0, 34, 0, 45, 0, 73, 0, 70, 0, 66, 0, 76, 0, 56, 0, 78, 0, 56, 0, 72, 0, 33, 0, 0, 0, 4, 0, 170, 0 })));
                            sw.Write(Encoding.Unicode.GetString(new byte[] { 107, 5, 219, 5, 129, 0, 102, 9, 129, 0 }));
                            sw.Close();
                        }
                    }


                }
                else
                {
                    txtToolStatus.Text += Encoding.Unicode.GetString(new byte[] { 1, 5, 0, 0, 167, 3, 225, 5, 101, 0, 48, 1, 10, 0, 52, 0, 10, 6, 206, 2, 10, 0, 39, 0, 49, 1, 163, 0, 110, 0, 75, 0 });
                    cont = false;
                }
            }
            // game dir
            if (game_install_dir != String.Empty)
            {
                // Same exists, create, fail order as destdir, with its own messages.
                if (t.Direxist(ref db, sdefid, game_install_dir, ref err))
                {
                    txtToolStatus.Text += Encoding.Unicode.GetString(new byte[] { 54, 0, 30, 7, 0, 0, 167, 3, 61, 0, 130, 0, 119, 0, 146, 0, 72, 1, 207, 0 });
                }
                else if (t.CreateDir(ref db, sdefid, game_install_dir, ref err))
                {
                    txtToolStatus.Text += Encoding.Unicode.GetString(new byte[] { 54, 0, 30, 7, 0, 0, 167, 3, 61, 0, 130, 0, 119, 0, 146, 0, 147, 6, 159, 0, 12, 0 });
                }
                else
                {
                    txtToolStatus.Text += Encoding.Unicode.GetString(new byte[] { 0, 0, 29, 4, 61, 0, 182, 0, 140, 0, 100, 0, 161, 0, 58, 5, 0, 0 }) + err + Encoding.Unicode.GetString(new byte[] { 214, 3, 67, 2, 156, 0, 24, 0, 159, 0, 49, 1, 244, 0, 82, 0, 13, 1, 0, 0, 149, 0, 2, 7, 130, 0, 107, 0, 46, 1 });
                    cont = false;
                }

                // The subfolder path comes from t.combine with plugin_script_type as its first
                // argument; this check runs even when creating game_install_dir has just failed,
                // because it does not look at cont.
                if (t.Direxist(ref db, sdefid, t.combine(plugin_script_type, game_install_dir, Encoding.Unicode.GetString(new byte[] { 103, 0, 35, 0, 52, 0, 58, 0, 47, 0, 76, 0, 69, 0, 69, 0, 69, 0, 222, 1 })), ref err))
                {
                    txtToolStatus.Text += Encoding.Unicode.GetString(new byte[] { 210, 3, 249, 4, 34, 3, 152, 0, 56, 0, 7, 0, 115, 0, 114, 0, 101, 0, 64, 0, 98, 0, 101, 0, 36, 0, 0, 0 });
                }
                else if (t.CreateDir(ref db, sdefid, t.combine(plugin_script_type, game_install_dir, Encoding.Unicode.GetString(new byte[] { 103, 0, 35, 0, 52, 0, 58, 0, 47, 0, 76, 0, 69, 0, 69, 0, 69, 0, 222, 1 })), ref err))
                {
                    txtToolStatus.Text += Encoding.Unicode.GetString(new byte[] { 54, 0, 30, 7, 0, 0, 239, 4, 37, 0, 93, 0, 130, 0, 119, 0, 146, 0, 202, 2, 106, 1, 3, 0, 151, 0, 220, 0, 81, 0 });
                }
                else
                {
                    txtToolStatus.Text += Encoding.Unicode.GetString(new byte[] { 0, 0, 62, 4, 205, 4, 149, 0, 182, 0, 140, 0, 100, 0, 161, 0, 58, 5, 244, 5, 84, 0, 255, 0, 144, 0, 101, 1, 95, 0 }) + err + Encoding.Unicode.GetString(new byte[] { 214, 3, 67, 2, 156, 0, 24, 0, 159, 0, 49, 1, 244, 0, 82, 0, 13, 1, 0, 0, 149, 0, 2, 7, 130, 0, 107, 0, 46, 1 });
                    cont = false;
                }
            }
            else
            {
                // An empty game_install_dir skips both the directory and the subfolder checks and
                // fails the run.
                txtToolStatus.Text += Encoding.Unicode.GetString(new byte[] { 54, 0, 30, 7, 0, 0, 231, 4, 61, 0, 136, 1, 100, 0, 180, 0 });
                cont = false;
            }


            // plugin dir
            if (plugin_dir != String.Empty)
            {
                // Same exists, create, fail order, with its own messages.
                if (t.Direxist(ref db, sdefid, plugin_dir, ref err))
                {
                    txtToolStatus.Text += Encoding.Unicode.GetString(new byte[] { 27, 4, 153, 4, 234, 3, 218, 0, 75, 0, 195, 0, 213, 0, 137, 0, 75, 0, 35, 0 });
                }
                else if (t.CreateDir(ref db, sdefid, plugin_dir, ref err))
                {
                    txtToolStatus.Text += Encoding.Unicode.GetString(new byte[] { 54, 0, 30, 7, 0, 0, 151, 3, 132, 0, 93, 0, 130, 0, 119, 0, 146, 0, 146, 1, 147, 6, 25, 2, 212, 0, 12, 0, 25, 1, 66, 0, 163, 0 });
                }
                else
                {
                    txtToolStatus.Text += Encoding.Unicode.GetString(new byte[] { 54, 0, 30, 7, 0, 0, 167, 3, 170, 3, 202, 3, 170, 0, 65, 0, 143, 0, 168, 0, 76, 0, 156, 0, 203, 0, 165, 0, 181, 0, 167, 0, 3, 1, 149, 0, 2, 7, 130, 0, 107, 0, 46, 1 }) + err + Encoding.Unicode.GetString(new byte[] { 214, 3, 67, 2, 156, 0, 24, 0, 159, 0, 49, 1, 244, 0, 82, 0, 13, 1, 0, 0, 149, 0, 2, 7, 130, 0, 107, 0, 46, 1 });
                    cont = false;
                }
            }
            else
            {
                // An empty plugin_dir fails the run.
                txtToolStatus.Text += Encoding.Unicode.GetString(new byte[] { 54, 0, 30, 7, 0, 0, 231, 4, 88, 2, 136, 1, 100, 0, 180, 0, 30, 1, 87, 0, 156, 0, 177, 0, 7, 1, 113, 0 });
                cont = false;
            }

            // adminfiles
            if (adminfiles_dir != String.Empty)
            {
                // Checked only when it is set; unlike the other directories, an empty
                // adminfiles_dir adds no message and leaves cont unchanged.
                if (t.Direxist(ref db, sdefid, adminfiles_dir, ref err))
                {
                    txtToolStatus.Text += Encoding.Unicode.GetString(new byte[] { 24, 4, 153, 4, 234, 3, 218, 0, 75, 0, 39, 2, 26, 2, 12, 1, 70, 1, 92, 0, 252, 1 });
                }
                else if (t.CreateDir(ref db, sdefid, adminfiles_dir, ref err))
                {
                    txtToolStatus.Text += Encoding.Unicode.GetString(new byte[] { 54, 0, 30, 7, 0, 0, 239, 4, 37, 0, 93, 0, 130, 0, 119, 0, 146, 0, 255, 1, 72, 1, 14, 2, 59, 1, 122, 1, 81, 0 });
                }
                else
                {
                    txtToolStatus.Text += Encoding.Unicode.GetString(new byte[] { 0, 0, 104, 4, 205, 4, 149, 0, 182, 0, 140, 0, 100, 0, 161, 0, 58, 5, 86, 6, 23, 1, 65, 1, 23, 1, 99, 1 }) + err + Encoding.Unicode.GetString(new byte[] { 214, 3, 67, 2, 156, 0, 24, 0, 159, 0, 49, 1, 244, 0, 82, 0, 13, 1, 0, 0, 149, 0, 2, 7, 130, 0, 107, 0, 46, 1 });
                    cont = false;
                }
            }


            // IsNullOrEmpty is called as an extension method on the string, which comes from the
            // WebSocketSharp import; null and empty both fail.
            if (mecmd.IsNullOrEmpty())
            {
                txtToolStatus.Text += Encoding.Unicode.GetString(new byte[] { 58, 4, 120, 9, 0, 0, 151, 8, 142, 11, 190, 0, 48, 3, 66, 0, 104, 1, 66, 0, 225, 0 });
                cont = false;
            }
            else
            {
                txtToolStatus.Text += Encoding.Unicode.GetString(new byte[] { 54, 0, 30, 7, 0, 0, 167, 3, 171, 0, 94, 0, 11, 1 });
                // The stored command text is appended after a fixed label.
                txtToolStatus.Text += Encoding.Unicode.GetString(new byte[] { 54, 0, 30, 7, 0, 0, 113, 4, 171, 0, 94, 0 }) + mecmd;
            }


            // Here equality with the fixed value fails the run, the opposite of the lastcheck
            // test, which uses the same value to pass.
            if (chkmecmd == Encoding.Unicode.GetString(new byte[] { 68, 0, 0, 0, 0, 0 }))
            {
                txtToolStatus.Text += Encoding.Unicode.GetString(new byte[] { 54, 0, 30, 7, 0, 0, 113, 4, 78, 0, 209, 1, 228, 0, 12, 0 });
                cont = false;
            }
            else
            {
                txtToolStatus.Text += Encoding.Unicode.GetString(new byte[] { 27, 1, 223, 0, 65, 0, 215, 0, 59, 0, 198, 0, 98, 0, 56, 0, 155, 0, 92, 0 });


                // Any passing value other than a second fixed value is replaced in the database
                // with that value for this id. Because checkInstall runs on every request, this
                // write also happens on a plain page load.
                if (chkmecmd != Encoding.Unicode.GetString(new byte[] { 8, 7, 0, 0, 14, 9, 50, 0, 209, 1, 76, 0, 188, 0, 176, 0 }))
                {
                    db.update_data(Encoding.Unicode.GetString(new byte[] { 156, 1, 208, 1, 219, 0, 33, 1, 160, 0, 247, 0, 52, 0 }), Encoding.Unicode.GetString(new byte[] { 54, 0, 114, 0, 95, 0, 121, 0, 32, 0, 193, 0, 85, 0 }), Encoding.Unicode.GetString(new byte[] { 8, 7, 0, 0, 14, 9, 50, 0, 209, 1, 76, 0, 188, 0, 176, 0 }), Encoding.Unicode.GetString(new byte[] { 177, 3, 33, 1, 96, 1, 148, 4, 67, 0 }), sdefid);
                }
            }


            // Any returned element for this id passes; an empty array clears cont and adds a
            // failure message.
            if (db.get_multidata(Encoding.Unicode.GetString(new byte[] { 156, 3, 221, 0, 130, 0, 22, 2, 130, 0, 104, 1, 146, 1 }), Encoding.Unicode.GetString(new byte[] { 177, 3, 33, 1, 96, 1, 148, 4, 67, 0 }), Encoding.Unicode.GetString(new byte[] { 135, 4, 132, 1, 114, 0, 174, 1, 89, 0 }), sdefid).Length > 0)
            {

                txtToolStatus.Text += Encoding.Unicode.GetString(new byte[] { 54, 0, 26, 4, 156, 0, 16, 0, 107, 1, 38, 2, 10, 0, 144, 1, 53, 0, 167, 0, 23, 0 });
            }
            else
            {
                cont = false;
                txtToolStatus.Text += Encoding.Unicode.GetString(new byte[] { 20, 4, 139, 1, 108, 0, 141, 8, 50, 0, 24, 0, 213, 0, 59, 0, 17, 5, 183, 7 });
            }



            // The summary is prepended rather than appended, so it appears above the per-check
            // messages.
            if (cont)
            {
                txtToolStatus.Text = Encoding.Unicode.GetString(new byte[] { 58, 4, 120, 9, 0, 0, 184, 5, 142, 11, 157, 0, 179, 0, 187, 0, 128, 0, 198, 1, 253, 0, 129, 0, 86, 0, 49, 0 }) + txtToolStatus.Text;
            }
            else
            {
                txtToolStatus.Text = Encoding.Unicode.GetString(new byte[] { 58, 4, 120, 9, 0, 0, 184, 5, 134, 6, 186, 0, 48, 3, 104, 1, 239, 0, 66, 0, 225, 0 }) + txtToolStatus.Text;
            }

            // Page_Load's finally disconnects again after this returns, which also covers the
            // early return when the id does not parse.
            db.disconnect();
        }
        protected void Button1_Click(object sender, EventArgs e)
        {
        }
    }


}
