/*
 * Builds two-column string tables of game types: one from the gametypes database table, cached for
 * eleven hours, and one from a built-in string. Both split comma- and newline-separated text into
 * entries and pair them by index.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.Caching;

namespace GartaTec
{
	public class Gametypes
	{
		//Initialize Objects
		HttpSessionState Session = HttpContext.Current.Session;
		HttpApplicationState Application = HttpContext.Current.Application;
		Cache Cache = HttpContext.Current.Cache;

		public Gametypes()
		{
			
		}
		
		public string[,] getGameTypes()
		{
			string outputstr = String.Empty;
			string[] entries;
			string[,] pairs;
			if (this.Cache["ghlist"] == null)
			{
				dbinterface ghget = new dbinterface();

				string[] ghstr = ghget.custom_multiquery("SELECT Name,Nicename FROM `gametypes`");
				
				ghget.disconnect();

				// Reads the query result as consecutive value pairs and writes each as the second
				// value, a comma, the first value and a newline, which swaps the column order.
				for (int counter = 0;counter <= ghstr.GetUpperBound(0);counter += 2)
				{
					outputstr = outputstr + ghstr[counter + 1] + "," + ghstr[counter] + "\n";
				}

			    // The entry expires eleven hours after insertion, with no sliding window.
			    this.Cache.Insert("ghlist", outputstr, null, System.DateTime.Now.AddHours(11), System.TimeSpan.Zero);
			}

			outputstr = this.Cache["ghlist"].ToString();
			// The trailing newline leaves an empty last entry, so "B,A\nD,C\n" gives five entries
			// and two pair rows, and the loop stops before index 4.
			entries = outputstr.Split(",\n\r".ToCharArray(), StringSplitOptions.None);
			pairs = new string[entries.Length / 2, 2];

			for (int counter = 0;counter < entries.GetUpperBound(0);counter += 2)
			{
				pairs[counter / 2, 0] = entries[counter];
				pairs[counter / 2, 1] = entries[counter + 1];
			}
			return pairs;
		}
		
		public string[,] getBuiltinGameTypes()
		{
			string[] entries;
			string[,] pairs;

			// Empty entries are dropped here, so well-formed text yields an even count.
			entries = av.nj(1752612563).Split(",\n\r".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			pairs = new string[entries.Length / 2, 2];

			for (int counter = 0; counter < entries.GetUpperBound(0);counter += 2)
			{
				pairs[counter / 2, 0] = entries[counter];
				pairs[counter / 2, 1] = entries[counter + 1];
			}
			return pairs;
		}
	}
}
