/*
 * Reports whether the application can write files, read settings and insert rows. A file is
 * created and deleted beside an application-stored path. A setting is then read, and a test row is
 * inserted and removed only if that read returned text. spnInfo shows either a success message or
 * the current Windows account with each flag.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Web.Hosting;
using Newtonsoft.Json.Linq;

namespace GartaTec
{
	public class Check : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlGenericControl spnInfo;
        #region Web Form Designer generated code
#endregion


		protected void Page_Load(object sender, System.EventArgs e)
		{
			
			Tools tools = new Tools();
		

			// Default
			
			bool CanLog=false;
			bool CanAccess=false;
			bool CanInsert=false;
			bool CanRead=false;

			string LogError=string.Empty;
			
			// Logs
			
			try
			{
              
                // Only the directory of the stored path is used. Creating and then deleting a file
                // proves write access without leaving anything behind. On failure CanLog stays
                // false and LogError keeps the message.
                string StrLog = Path.Combine(Path.GetDirectoryName(Application.Get(av.nj(1752598312)).ToString()), av.nj(1752598334));

				FileStream file1 = File.Create(StrLog);
				file1.Close();
				File.Delete(StrLog);
				
				CanLog=true;        
			  
			}catch(Exception Logerr)
			{
                LogError = MapPath(string.Empty) + av.nj(1752598287) + Logerr.Message;
			}

			// Select
			
			dbinterface db = null;
			try
			{
               
				db = new dbinterface();
              
                string ColTest = db.get_data(av.nj(1752597706), av.nj(1752597725), av.nj(1752597546), av.nj(1752598294));
               
				CanAccess=true;
			
			
			if (CanAccess)
			{
				
				// A null or empty setting leaves CanRead false, so the insert probe is skipped and
				// CanInsert stays false.
				if (!string.IsNullOrEmpty(ColTest))
				{
					CanRead=true;
				}
				
				// Insert

				if (CanRead)
				{
                    db.insert_data(av.nj(1752597706), av.nj(1752597725), av.nj(1752598298));
                    db.del_data(av.nj(1752597706), av.nj(1752597725), av.nj(1752598298));
				
					CanInsert=true;
				}
			}

               
			db.disconnect();
			
			}catch(Exception DBErr)
			{
                // Database errors are logged only when the file probe succeeded.
                if (CanLog) { tools.Log(DBErr.Message, string.Empty, string.Empty); }
                if (db != null) { db.disconnect(); }
			}
			
			// Check Status 

			if ((CanAccess & CanInsert) & CanLog)
			{
                spnInfo.InnerHtml = av.nj(1752598377);

			}else
			{
				// Error

				// Some values
                spnInfo.InnerHtml = av.nj(1752598702);
                spnInfo.InnerHtml = av.nj(1752598742) + System.Security.Principal.WindowsIdentity.GetCurrent().Name;
                spnInfo.InnerHtml += av.nj(1752598560) + CanAccess.ToString();
                spnInfo.InnerHtml += av.nj(1752598545) + CanRead.ToString();
                spnInfo.InnerHtml += av.nj(1752598648) + CanInsert.ToString();
                spnInfo.InnerHtml += av.nj(1752598958) + CanLog.ToString();
				// Log Error?
				
				if (!CanLog)
				{
                    spnInfo.InnerHtml += av.nj(1752598943) + LogError;
				}
				
			}

		}

		
	}
	
}
