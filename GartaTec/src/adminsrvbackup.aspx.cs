/*
 * Web page that lets a user choose a server and download a backup of it as a file, or upload a
 * backup file to restore. Page_Load checks session values on every request and fills the server
 * list only on the first load. Each button handler creates its own dbinterface, passes it by
 * reference to serverbackup, and disconnects it when done. Status text is written to lblError, and
 * one of its attributes is set to mark success or failure.
 */
using MashToolsSharp;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace GartaTec
{
    public class adminsrvbackup : System.Web.UI.Page
    {
        protected DropDownList ddlServers;
        protected Button txtBackup;
        protected CheckBox chkTemplate;
        protected FileUpload FileUpload1;
        protected Button btnRestore;
        protected HtmlGenericControl lblError;

        protected void Page_Load(object sender, EventArgs e)
        {
            // A redirect with true ends the request, so each later check runs only if the earlier
            // session entries exist. The third check compares the second entry's text with a fixed
            // value.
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
            // Postbacks skip repopulating the list so the user's selection survives for the click
            // handlers.
            if (IsPostBack)
            {
                return;
            }
            PopulateServers();
        }

        private void PopulateServers()
        {
            ddlServers.Items.Clear();
            // A fixed placeholder item is added before the database rows.
            ddlServers.Items.Add(new ListItem(av.nj(1752572807), av.nj(1752609621)));
            dbinterface dbinterface = new dbinterface();
            Tools tools = new Tools();
            string server_name = string.Empty;
            // Each returned value acts as a server key. It is used to look up the name, passed to
            // processVariables, and stored as the item value that txtBackup_Click later reads as
            // SelectedValue.
            string[] multidata = dbinterface.get_multidata(av.nj(1752608040), av.nj(1752597731), string.Empty, string.Empty, string.Empty, string.Empty, av.nj(1752597731), false, 0);
            foreach (string value in multidata)
            {
                server_name = dbinterface.get_data(av.nj(1752608040), av.nj(1752613493), av.nj(1752597731), value);
                server_name = tools.processVariables(server_name, ref dbinterface, value);
                ddlServers.Items.Add(new ListItem(server_name + av.nj(1752670014) + value + av.nj(1752596881), value));
            }
            dbinterface.disconnect();
        }

        protected void txtBackup_Click(object sender, EventArgs e)
        {
            string selectedValue = ddlServers.SelectedValue;
            Tools tools = new Tools();
            serverbackup serverbackup = new serverbackup();
            dbinterface dbinterface = new dbinterface();
            bool isChecked = chkTemplate.Checked;
            byte[] array;
            string server_name;
            try
            {
                // The checkbox state goes to backup and also chooses which suffix is appended to
                // the download's file name.
                array = serverbackup.backup(ref dbinterface, selectedValue, isChecked);
                server_name = dbinterface.get_data(av.nj(1752608040), av.nj(1752613493), av.nj(1752597731), selectedValue);
                server_name = tools.processVariables(server_name, ref dbinterface, selectedValue);
                if (isChecked)
                {
                    server_name += av.nj(1752669954);
                }
                else
                {
                    server_name += av.nj(1752669970);
                }
                server_name += av.nj(1752670052);
            }
            finally { dbinterface.disconnect(); }
            // The response headers carry the array's length and a value built around server_name.
            // Writing the bytes and then calling End finishes the request.
            HttpContext.Current.Response.ContentType = av.nj(1752582023);
            HttpContext.Current.Response.AppendHeader(av.nj(1752582040), array.Length.ToString());
            HttpContext.Current.Response.AppendHeader(av.nj(1752582131), av.nj(1752582089) + server_name + av.nj(1752670065));
            HttpContext.Current.Response.BinaryWrite(array);
            HttpContext.Current.Response.End();
            if (chkTemplate.Checked)
            {
                lblError.InnerHtml = av.nj(1752670072);
                lblError.Attributes[av.nj(1752613461)] = av.nj(1752597199);
                return;
            }
            lblError.InnerHtml = av.nj(1752670033);
            lblError.Attributes[av.nj(1752613461)] = av.nj(1752597199);
        }

        protected void btnRestore_Click(object sender, EventArgs e)
        {
            if (!FileUpload1.HasFile)
            {
                return;
            }
            HttpPostedFile postedFile = FileUpload1.PostedFile;
            int contentLength = postedFile.ContentLength;
            // The buffer is sized to the upload's reported length and filled in a single Read call
            // before it is passed whole to restore.
            byte[] array = new byte[contentLength];
            postedFile.InputStream.Read(array, 0, contentLength);
            serverbackup serverbackup = new serverbackup();
            dbinterface dbinterface = new dbinterface();
            try
            {
                serverbackup.restore(ref dbinterface, array);
                lblError.InnerHtml = av.nj(1752662188);
                lblError.Attributes[av.nj(1752613461)] = av.nj(1752597199);
            }
            catch (Exception ex)
            {
                // On failure the exception message and stack trace are shown, and the attribute
                // gets a different value than on success.
                lblError.InnerHtml = av.nj(1752662160) + ex.Message + ex.StackTrace;
                lblError.Attributes[av.nj(1752613461)] = av.nj(1752662259);
            }
            dbinterface.disconnect();
        }

        /// <summary>
        /// This handler is empty because txtBackup_Click reads chkTemplate.Checked directly.
        /// </summary>
        protected void chkTemplate_CheckedChanged(object sender, EventArgs e)
        {
        }
    }
}
