/*
 * Administers stored news entries from one page. An editor picks an entry from a drop-down list,
 * loads it into the subject and message boxes, and can add, save, delete or mail it. Page_Load
 * turns away requests that lack the required session values. On the first request, fillnews()
 * fills the list with a placeholder at index 0 followed by one item per stored Id. Each handler
 * opens its own dbinterface and closes it with disconnect(), while the ref overloads of fillnews
 * reuse the caller's open connection.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Web.Services;

namespace GartaTec
{
	public class AdminNews : System.Web.UI.Page
	{
	
		protected System.Web.UI.WebControls.DropDownList ddlNews;
		protected System.Web.UI.WebControls.TextBox txtSubject;
		protected System.Web.UI.WebControls.TextBox txtMessage;
		protected System.Web.UI.WebControls.Label lblError;
		protected System.Web.UI.WebControls.Button btnSave;
		protected System.Web.UI.WebControls.Button btnDel;
		protected System.Web.UI.WebControls.Button Button3;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.Button btnNew;

		#region Web Form Designer generated code
#endregion
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// This check passes true, so the response ends at once. Response.Redirect(string)
			// below also ends the response, so no later line runs for a redirected request.
			if (Session[av.nj(1752604550)]==null) 
			{
                Response.Redirect(av.nj(1752604554), true);
			}
            if ((Session[av.nj(1752604568)] == null))
			{
                Response.Redirect(av.nj(1752604652));
			}
            // This runs only after the null check above has redirected away, so ToString() is
            // called on a value known to be present. A present value that differs from the
            // expected one also redirects.
            if (Session[av.nj(1752604568)].ToString()!=av.nj(1752604668))
			{
                Response.Redirect(av.nj(1752604652));
			}

			Tools tools = new Tools();
            // The script built by tools.tiny_mce for the message box's client id is registered on
            // every request, postbacks included, so each rendered page carries it.
            ClientScript.RegisterStartupScript(this.ToString().GetType(), av.nj(1752604612), tools.tiny_mce(new string[1]{ txtMessage.ClientID }));
            // Both buttons get the same client-side attribute, each with its own value.
            btnDel.Attributes[av.nj(1752604630)] = av.nj(1752597449);
            Button3.Attributes[av.nj(1752604630)] = av.nj(1752597350);
		    if (!Page.IsPostBack)
			{
				fillnews();
			}
		}

        /// <summary>
        /// Resets the editor and rebuilds the list from scratch. The first item added is a
        /// placeholder, which is why the handlers treat SelectedIndex 0 as nothing selected. Every
        /// other item carries its Id as value, so SelectedValue is the key for later queries.
        /// </summary>
        private void fillnews()
        {
			lblError.Text =string.Empty;
			lblError.CssClass=string.Empty;
			
			txtSubject.Text =string.Empty; 
			txtMessage.Text =string.Empty; 
			ddlNews.Items.Clear();

			dbinterface db = new dbinterface();
            ddlNews.Items.Add(av.nj(1752597690));

            foreach (string Id in db.get_multidata(av.nj(1752597662), av.nj(1752597731), string.Empty, string.Empty, string.Empty, string.Empty, av.nj(1752597731), true, 0))
			{
				ddlNews.Items.Add(new ListItem(db.get_data(av.nj(1752597662), av.nj(1752597738), av.nj(1752597731), Id), Id));
			}
			db.disconnect();
		}
	
		protected void imgNew_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		}
	
	
		/// <summary>
		/// Fills both boxes for one Id over the caller's open connection. It never disconnects, so
		/// the caller must.
		/// </summary>
		private void fillnews(ref dbinterface db, string Id)
		{
            txtSubject.Text = db.get_data(av.nj(1752597662), av.nj(1752597738), av.nj(1752597731), Id);
            txtMessage.Text = db.get_data(av.nj(1752597662), av.nj(1752597756), av.nj(1752597731), Id); 
		}
	
		protected void ddlNews_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (ddlNews.SelectedIndex==0) 
			{
				
					txtSubject.Text =string.Empty; 
					txtMessage.Text =string.Empty; 
                      
			}
			else
			{

				dbinterface db = new dbinterface();
               
			   fillnews(ref db,   ddlNews.SelectedValue);
			   db.disconnect();

			}
           
		}
	
		protected void imgSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		}
	
		protected void imgDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			
		}


		/// <summary>
		/// Rebuilds the exported file. The first setting is parsed with int.Parse as the entry
		/// limit, so a non-numeric value throws before anything is written. For each Id, the loop
		/// appends the title, message, an extra query result and a converted Unix time, each framed
		/// by configured head and foot strings.
		/// </summary>
		private void fillnews(ref dbinterface db)
		{
			Tools tools = new Tools();

            int iLimit = int.Parse(db.get_data(av.nj(1752597706), av.nj(1752597725), av.nj(1752597546), av.nj(1752597560)));
            string StrTitleHead = db.get_data(av.nj(1752597706), av.nj(1752597725), av.nj(1752597546), av.nj(1752597525));
            string StrTitleFoot = db.get_data(av.nj(1752597706), av.nj(1752597725), av.nj(1752597546), av.nj(1752597606));
            string StrMessageHead = db.get_data(av.nj(1752597706), av.nj(1752597725), av.nj(1752597546), av.nj(1752597618));
            string StrFooter = db.get_data(av.nj(1752597706), av.nj(1752597725), av.nj(1752597546), av.nj(1752597571));
            string StrDateFoot = db.get_data(av.nj(1752597706), av.nj(1752597725), av.nj(1752597546), av.nj(1752597599));
            string StrInfoHead = db.get_data(av.nj(1752597706), av.nj(1752597725), av.nj(1752597546), av.nj(1752597929));

            string StrNews = string.Empty;
            string StrOut;


            foreach (string Id in db.get_multidata(av.nj(1752597662), av.nj(1752597731), string.Empty, string.Empty, string.Empty, string.Empty, av.nj(1752597944), true, iLimit))
			{
                StrNews = StrNews + StrTitleHead + db.get_data(av.nj(1752597662), av.nj(1752603231), av.nj(1752597731), Id);
                StrNews = StrNews + StrTitleFoot + av.nj(1752597898);
                StrNews = StrNews + StrMessageHead + db.get_data(av.nj(1752597662), av.nj(1752597756), av.nj(1752597731), Id).Replace(av.nj(1752597898), av.nj(1752597906));
                StrNews = StrNews + av.nj(1752597991) + StrInfoHead;
                // The ?. makes a null query result add nothing instead of throwing.
                StrNews = StrNews + av.nj(1752597992) + db.custom_query(av.nj(1752598014) + Id + av.nj(1752596881))?.ToString();
                StrNews = StrNews + av.nj(1752597761) + tools.UnixTimeToDateTime(db.get_data(av.nj(1752597662), av.nj(1752597944), av.nj(1752597731), Id)).ToString() + StrDateFoot;
                StrNews = StrNews + StrFooter + av.nj(1752597898);
			}

            StrOut = MapPath(string.Empty);
            // Passing false overwrites any existing file. An empty result writes an empty file.
            TextWriter w = new StreamWriter(Path.Combine(StrOut, av.nj(1752597782)), false);
			w.Write(StrNews);
			w.Close();
                    	
		}
	
		protected void btnEmail_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		}
	
		/// <summary>
		/// Inserts an entry from a session value, TextBox1 and the current Unix time, then queries
		/// the new Id. fillnews() blanks the boxes before fillnews(ref db, fillid) loads the new
		/// entry. Reversing those two calls would clear the text just loaded.
		/// </summary>
		protected void btnNew_Click(object sender, System.EventArgs e)
		{

			Tools tools = new Tools();

			dbinterface db= new dbinterface();

            string fillid;
            try
            {
                db.insert_data(av.nj(1752597662), new string[3] { av.nj(1752597862), av.nj(1752603231), av.nj(1752597865) }, new string[3] { Session[av.nj(1752597883)].ToString(), TextBox1.Text, tools.currentUnixTime().ToString() });
                fillid = db.custom_query(av.nj(1752597824)).ToString();
			

				fillnews();

				fillnews(ref db,  fillid);
            }
            finally { db.disconnect(); }
			TextBox1.Text =string.Empty;
	
			// Runs only when the try block finished, so the rebuilt list contains the new item.
			ddlNews.SelectedIndex = ddlNews.Items.IndexOf(ddlNews.Items.FindByValue(fillid));

		}
	
		protected void btnSave_Click(object sender, System.EventArgs e)
		{

			if (ddlNews.SelectedIndex==0) 
			{	

                lblError.Text = av.nj(1752598177);
                lblError.CssClass = av.nj(1752596998);
                return;
			}
			
			
			// Save the selceted news only
			
			dbinterface db = new dbinterface();

            try
            {
                // Only the stored row changes; the list is not rebuilt, so its item text keeps the
                // old subject until fillnews() runs again.
                db.update_data(av.nj(1752597662), av.nj(1752597738), txtSubject.Text, av.nj(1752597731), ddlNews.SelectedValue);
                db.update_data(av.nj(1752597662), av.nj(1752598154), txtMessage.Text, av.nj(1752597731), ddlNews.SelectedValue);

                // The single & evaluates both sides, even when the first test fails. The export is
                // rebuilt only when both values equal the same string.
                if ((db.get_data(av.nj(1752597706), av.nj(1752597725), av.nj(1752597546), av.nj(1752598168)) == av.nj(1752598261)) & (Application[av.nj(1752598266)].ToString() == av.nj(1752598261)))
				{
		 
					fillnews(ref db);

				}
            }
            finally { db.disconnect(); }
			

            // Reached only when both updates succeeded, whether or not the export was rebuilt.
            Cache.Remove(av.nj(1752598219));

		}
	
		protected void btnDel_Click(object sender, System.EventArgs e)
		{
			
			if (ddlNews.SelectedIndex==0) 
			{
                lblError.Text = av.nj(1752598236);
                lblError.CssClass = av.nj(1752596998);
                return;
			}
			
			dbinterface db = new dbinterface();
			db.del_data(av.nj(1752597662), av.nj(1752597731), ddlNews.SelectedValue);
			
			if ((db.get_data(av.nj(1752597706), av.nj(1752597725), av.nj(1752597546), av.nj(1752598168)) == av.nj(1752598261)) & (Application[av.nj(1752598266)].ToString() == av.nj(1752598261)))
			{
		 
				fillnews(ref db);

			}
			
			db.disconnect();
			// Called after disconnect; it reloads the list without the deleted item and resets the
			// editor to the placeholder.
			fillnews();
        
            Cache.Remove(av.nj(1752598219));


		}
	
		/// <summary>
		/// Mails the subject and message currently in the text boxes, not the stored copy, so
		/// unsaved edits go out. The application value is both sender and recipient, and the
		/// queried addresses go into BCC.
		/// </summary>
		protected void Button3_Click(object sender, System.EventArgs e)
		{
			string strErr="";
			if (ddlNews.SelectedIndex==0) 
			{
                lblError.Text = av.nj(1752598019);
                lblError.CssClass = av.nj(1752596998);
                return;
			}
			dbinterface db = new dbinterface();
        
			
            try
            {
				System.Net.Mail.MailAddressCollection bcc = new System.Net.Mail.MailAddressCollection();
			
                string address = Application[av.nj(1752597180)].ToString();
			
                foreach (string email in db.custom_multiquery(av.nj(1752598123)))
				{
				
					// An address that MailAddressCollection.Add rejects is skipped, so one bad
					// address does not stop the rest.
					try{bcc.Add(email);}
					catch{}

				}

                Tools tools = new Tools();
				if (tools.mailer(ref db, address,   address , bcc, txtSubject.Text,   txtMessage.Text, ref strErr))
				{
				
                    lblError.Text = av.nj(1752598407);
                    lblError.CssClass = av.nj(1752597199);

				}else
				{
				

                    // Appends the error text that tools.mailer returned through strErr.
                    lblError.Text = av.nj(1752598468) + strErr;
                    lblError.CssClass = av.nj(1752596998);
				}
            }
            finally { db.disconnect(); }
        


		}

	}
}
