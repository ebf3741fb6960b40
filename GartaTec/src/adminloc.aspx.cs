/*
 * Admin page for locations and their links to items in a second table. Loading fills the location
 * list and the item list box, then shows the first location's note and linked items. Saving
 * renames the location, stores its note and replaces all its links. Delete removes a location
 * together with its links, and Add inserts one by name. Each handler opens a connection and closes
 * it before returning.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


namespace GartaTec
{
    public partial class adminloc : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // verify login
            if (Session[av.nj(1752604550)] == null) { Response.Redirect(av.nj(1752604554), true); return; }
            if (Session[av.nj(1752604568)] == null) { Response.Redirect(av.nj(1752604652)); return; }
            if (Session[av.nj(1752604568)].ToString() != av.nj(1752604668)) { Response.Redirect(av.nj(1752604652)); return; }
            // This is set on every request, postbacks included.
            Button1.Attributes[av.nj(1752604630)] = av.nj(1752583293);
            if (this.Page.IsPostBack) { return; }
            dbinterface dbi = new dbinterface();
            try { load_locs(ref dbi); }
            finally { dbi.disconnect(); }
        }
        protected void ImageButton2_Click(object sender, ImageClickEventArgs e)
        {

        }
        // load into ram
        private void load_locs(ref dbinterface dbi)
        {
            lblError.Text = string.Empty;
            DropDownList1.Items.Clear();
            lstSdef.Items.Clear();
            // Only ids are fetched; each name then costs one more query per row.
            string[] locs = dbi.get_multidata(av.nj(1752608164), av.nj(1752597731), string.Empty, string.Empty);
            foreach (string sf in locs)
            {
                DropDownList1.Items.Add(new ListItem(dbi.get_data(av.nj(1752608164), av.nj(1752576191), av.nj(1752597731), sf), sf));
            }
            // With no locations the name box is left empty.
            txtName.Text = DropDownList1.Items.Count == 0 ? string.Empty : DropDownList1.Items[0].Text;
            string[] sdefs = dbi.get_multidata(av.nj(1752616810), av.nj(1752597731), string.Empty, string.Empty);
            foreach (string sf in sdefs)
            {
                lstSdef.Items.Add(new ListItem(dbi.get_data(av.nj(1752616810), av.nj(1752576191), av.nj(1752597731), sf), sf));
            }
            // The first location is shown by default. The handler opens its own connection.
            if (DropDownList1.Items.Count > 0) DropDownList1_SelectedIndexChanged(null, null);
        }
        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            // The index is -1 when the list is empty.
            if (DropDownList1.SelectedIndex == -1) { return; }
            dbinterface dbi = new dbinterface();
            dbi.del_data(av.nj(1752608164), av.nj(1752597731), DropDownList1.SelectedValue);
            // Link rows keyed by the location id are removed along with the location.
            dbi.del_data(av.nj(1752576551), av.nj(1752576564), DropDownList1.SelectedValue);
            try { load_locs(ref dbi); }
            finally { dbi.disconnect(); }
            lblError.CssClass = av.nj(1752597199);
            lblError.Text = av.nj(1752583573);
        }

        protected void Button2_Click(object sender, EventArgs e)
        {
            if (TextBox1.Text == string.Empty) { return; }
            dbinterface dbi = new dbinterface();
            dbi.insert_data(av.nj(1752608164), av.nj(1752576191), TextBox1.Text);
            try { load_locs(ref dbi); }
            finally { dbi.disconnect(); }
            TextBox1.Text = string.Empty;
            lblError.CssClass = av.nj(1752597199);
            lblError.Text = av.nj(1752583671);
        }

        protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
        {
            txtName.Text = DropDownList1.SelectedItem.Text;
            dbinterface dbi = new dbinterface();
            txtNote.Text = dbi.get_data(av.nj(1752608164), av.nj(1752583627), av.nj(1752597731), DropDownList1.SelectedValue);
            lstSdef.ClearSelection();
            // Every linked id is expected to be an item in lstSdef.
            string[] lnks = dbi.get_multidata(av.nj(1752576551), av.nj(1752619190), av.nj(1752576564), DropDownList1.SelectedValue);
            foreach (string sg in lnks)
            {
                lstSdef.Items.FindByValue(sg).Selected = true;
            }
            dbi.disconnect();
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            dbinterface dbi = new dbinterface();
            // update selected
            string selsdefup = DropDownList1.SelectedItem.Value;
            DropDownList1.SelectedItem.Text = txtName.Text;
            dbi.update_data(av.nj(1752608164), av.nj(1752576191), txtName.Text, av.nj(1752597731), DropDownList1.SelectedItem.Value);
            dbi.update_data(av.nj(1752608164), av.nj(1752583627), txtNote.Text, av.nj(1752597731), DropDownList1.SelectedItem.Value);
            // Links are fully replaced: the old rows are deleted and one row is inserted per
            // selected item, so saving with nothing selected leaves no links.
            dbi.del_data(av.nj(1752576551), av.nj(1752576564), selsdefup);
            // add selection
            string[] fields = new string[] {
                    av.nj(1752576564),
                        av.nj(1752619190)
                };
            // GetSelectedIndices returns indexes, which are mapped back to item values.
            foreach (int sel in lstSdef.GetSelectedIndices())
            {
                dbi.insert_data(av.nj(1752576551), fields, new string[] {
                            selsdefup,
                            lstSdef.Items[sel].Value
                        });
            }
            dbi.disconnect();
            lblError.CssClass = av.nj(1752597199);
            lblError.Text = av.nj(1752583632);
        }
    }
}
