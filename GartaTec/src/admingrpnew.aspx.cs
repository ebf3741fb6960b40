using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


namespace GartaTec
{
    public partial class admingrpnew : System.Web.UI.Page
    {


        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Same sign-in and role checks as the experiments page, repeated in this order so a
            // missing key is caught before ToString is called on it.
            if (Session[av.nj(1752604550)] == null)
            {
                Response.Redirect(av.nj(1752604554), true);
                return;
            }


            if (Session[av.nj(1752604568)] == null)
            {
                Response.Redirect(av.nj(1752566728), true);
                return;
            }


            if (Session[av.nj(1752604568)].ToString() != av.nj(1752604668))
            {
                Response.Redirect(av.nj(1752566728), true);
                return;
            }

            // Set on every request, postbacks included, because the attribute is not restored from
            // anywhere else before Button1 renders.
            Button1.Attributes["onclick"] = av.nj(1752573672);

            // Lists are filled only on first load; on postback their items, values and selection
            // come back from view state, and refilling here would drop the user's choice before
            // the event handlers read it.
            if (this.Page.IsPostBack == true) return;

            // The group list must be built before the member list, because the member list's
            // selection depends on which group is chosen.
            get_data();
            get_data(string.Empty);

        }

        /// <summary>
        /// Gets the data.
        /// </summary>
        private void get_data()
        {
            dbinterface dbi = new dbinterface();

            string[] server_keys = dbi.get_multidata(av.nj(1752573497), av.nj(1752573452), string.Empty, string.Empty, string.Empty, string.Empty, av.nj(1752576191), false, 0);
            DropDownList1.Items.Clear();

            // With no groups the list holds only one placeholder entry, so index 0 stays the
            // "nothing chosen" slot either way.
            if (server_keys.Length == 0)
            {
                DropDownList1.Items.Add(av.nj(1752573458));
                dbi.disconnect();
                return;
            }

            DropDownList1.Items.Add(av.nj(1752573546));
            int f;
            for (f = 0; f <= server_keys.GetUpperBound(0); f++)
            {
                DropDownList1.Items.Add(dbi.get_data(av.nj(1752573497), av.nj(1752576191), av.nj(1752573452), server_keys[f]));
                // ListItemCollection.Add(string) makes an item whose value equals its text, so
                // each new item is selected and given the key as its value; index f + 1 skips the
                // leading placeholder.
                DropDownList1.SelectedIndex = f + 1;
                DropDownList1.SelectedItem.Value = server_keys[f];
            }

            // Leaves the placeholder chosen, so the page opens with no group picked.
            DropDownList1.SelectedIndex = 0;
            dbi.disconnect();
        }

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <param name="idx">The index.</param>
        private void get_data(string idx)
        {
            dbinterface dbi = new dbinterface();

            string[] server_keys = dbi.get_multidata(av.nj(1752607064), av.nj(1752597731), string.Empty, string.Empty, string.Empty, string.Empty, av.nj(1752597883), false, 0);
            ListBox1.Items.Clear();

            if (server_keys.Length == 0)
            {
                dbi.disconnect();
                return;
            }

            int f;
            for (f = 0; f <= server_keys.GetUpperBound(0); f++)
            {
                string endis = string.Empty;

                // Entries whose field differs from the compared value get a suffix on their
                // display text; the item value stays the bare key.
                if (dbi.get_data(av.nj(1752607064), av.nj(1752573507), av.nj(1752597731), server_keys[f]) != av.nj(1752609621))
                {
                    endis = av.nj(1752573665);
                }

                ListBox1.Items.Add(new ListItem(dbi.get_data(av.nj(1752607064), av.nj(1752597883), av.nj(1752597731), server_keys[f]) + endis, server_keys[f]));
            }

            // Clears selection and both text boxes before deciding whether a group is chosen, so
            // an empty idx leaves a blank form.
            ListBox1.SelectedIndex = -1;
            TextBox1.Text = string.Empty;
            TextBox2.Text = string.Empty;

            if (idx == string.Empty)
            {
                dbi.disconnect();
                return;
            }

            TextBox2.Text = dbi.get_data(av.nj(1752573497), av.nj(1752573527), av.nj(1752573452), idx);

            // Members of the chosen group; keys not present in the list box are skipped, and a
            // null result leaves every item unselected.
            server_keys = dbi.get_multidata(av.nj(1752573861), av.nj(1752606816), av.nj(1752573452), idx);

            if (server_keys != null)
            {
                foreach (string sk in server_keys)
                {
                    if (ListBox1.Items.FindByValue(sk) != null)
                    {
                        ListBox1.Items.FindByValue(sk).Selected = true;
                    }
                }
            }


            dbi.disconnect();

        }
        /// <summary>
        /// Handles the SelectedIndexChanged event of the DropDownList1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is the placeholder, so choosing it clears the form rather than loading a
            // group.
            if (DropDownList1.SelectedIndex == 0)
            {
                get_data(string.Empty);
                return;
            }

            get_data(DropDownList1.SelectedValue);
        }



        /// <summary>
        /// Handles the Click event of the ImageButton1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ImageClickEventArgs"/> instance containing the event data.</param>
        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {

        }

        /// <summary>
        /// Handles the Click event of the ImageButton2 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ImageClickEventArgs"/> instance containing the event data.</param>
        protected void ImageButton2_Click(object sender, ImageClickEventArgs e)
        {

        }

        /// <summary>
        /// Handles the Click event of the ImageButton3 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ImageClickEventArgs"/> instance containing the event data.</param>
        protected void ImageButton3_Click(object sender, ImageClickEventArgs e)
        {

        }
        /// <summary>
        /// Handles the Click event of the Button1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected void Button1_Click(object sender, EventArgs e)
        {
            // Nothing to delete while the placeholder is chosen.
            if (DropDownList1.SelectedIndex == 0) return;

            dbinterface dbi = new dbinterface();
            // Removes rows from three tables, all matched by the group key.
            dbi.del_data(av.nj(1752573861), av.nj(1752573452), DropDownList1.SelectedValue);
            dbi.del_data(av.nj(1752573497), av.nj(1752573452), DropDownList1.SelectedValue);
            dbi.del_data(av.nj(1752615716), av.nj(1752573452), DropDownList1.SelectedValue);
            dbi.disconnect();

            // Rebuilds both lists so the deleted group is gone and the form is blank.
            get_data();
            get_data(string.Empty);

        }

        /// <summary>
        /// Handles the Click event of the Button2 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected void Button2_Click(object sender, EventArgs e)
        {
            // Saving needs a real group; with the placeholder chosen nothing is written, not even
            // the description.
            if (DropDownList1.SelectedIndex == 0) return;

            dbinterface dbi = new dbinterface();

            int f;
            for (f = 0; f <= ListBox1.Items.Count - 1; f++)
            {
                if (ListBox1.Items[f].Selected == true)
                {
                    // Inserts a membership row only when one does not already exist, so saving
                    // twice does not add a duplicate.
                    if (dbi.get_data(av.nj(1752573861), av.nj(1752606816), av.nj(1752573452), DropDownList1.SelectedValue, av.nj(1752606816), ListBox1.Items[f].Value, string.Empty, string.Empty, string.Empty, false) != ListBox1.Items[f].Value)
                    {
                        string[] fn = {
                                      av.nj(1752573452),
                                      av.nj(1752606816)
                                      };
                        string[] dv = {
                                      DropDownList1.SelectedValue,
                                      ListBox1.Items[f].Value
                                      };
                        dbi.insert_data(av.nj(1752573861), fn, dv);
                    }
                    continue;
                }

                // An unselected item removes an existing membership row; items that never had one
                // cause no write.
                if (dbi.get_data(av.nj(1752573861), av.nj(1752606816), av.nj(1752573452), DropDownList1.SelectedValue, av.nj(1752606816), ListBox1.Items[f].Value, string.Empty, string.Empty, string.Empty, false) == ListBox1.Items[f].Value)
                {
                    dbi.del_data(av.nj(1752573861), av.nj(1752573452), DropDownList1.SelectedValue, av.nj(1752606816), ListBox1.Items[f].Value);
                }
            }

            // The description is written after the membership changes, using the same group key.
            dbi.update_data(av.nj(1752573497), av.nj(1752573527), TextBox2.Text, av.nj(1752573452), DropDownList1.SelectedValue);
            dbi.disconnect();
        }
        /// <summary>
        /// Handles the Click event of the Button3 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected void Button3_Click(object sender, EventArgs e)
        {
            lblError.InnerHtml = string.Empty;
            lblError.Attributes["class"] = string.Empty;

            dbinterface dbi = new dbinterface();

            // A non-empty lookup means the name already exists; an error is shown and nothing is
            // inserted.
            if (dbi.get_data(av.nj(1752573497), av.nj(1752576191), av.nj(1752576191), TextBox1.Text) != string.Empty)
            {
                lblError.InnerHtml = av.nj(1752573873);
                lblError.Attributes["class"] = av.nj(1752596998);
                dbi.disconnect();
                return;
            }

            dbi.insert_data(av.nj(1752573497), av.nj(1752576191), TextBox1.Text);
            // Reads back the key of the new row so the list can select it after rebuilding.
            string sn = dbi.custom_query(av.nj(1752573846)).ToString();
            dbi.disconnect();

            get_data();
            // Setting SelectedValue throws if no item has this value, so get_data() has to run
            // first to add the new group.
            DropDownList1.SelectedValue = sn;
            // Called directly because setting SelectedValue in code does not raise the event; this
            // loads the new group's empty form.
            DropDownList1_SelectedIndexChanged(sender, e);
        }






    }
}
