using System;
using System.Threading;
using System.Net;
using System.Collections.Specialized;
using System.Text;

namespace peldelor
{
    class Program
    {
        /// <summary>
        /// Exit codes: 0 stopped, 1 too few arguments, 2 login or alive check failed, 3 error while
        /// polling.
        /// </summary>
        static int Main(string[] args)
        {
			string VersionInfo = "RENVENIX API Helper v1.03";

			// Requires 4 arguments
			if (args.GetUpperBound(0) < 3)
			{
				Console.WriteLine(VersionInfo);
				Console.WriteLine("Missing arguments.\nSyntax:  peldelor-sleep \"url\" \"username\" \"password\" server-or-other-id");
				Console.WriteLine("Any arguments with spaces will need to be enclosed in \" \"");
				Console.WriteLine("URL, username, password, id command are required");
				Console.WriteLine("\n\nurl=Entire URL to panel i.e. http://panel.gamehost.example");
				return (1); // Return to indicate error
			}

            string BaseURL = args[0];
            string username = args[1];
            string password = args[2];
            string id = args[3];
            string command = "";

			// This maps the x-www-form-urlencoded fields
			NameValueCollection myNameValueCollection = new NameValueCollection();

			// Use UploadValue so it uses post and we can submit the password
			WebClient myWebClient = new WebClient();
			myWebClient.BaseAddress = BaseURL;
            string response = "";

            try
			{
				myNameValueCollection.Add("u", username);
				myNameValueCollection.Add("p", password);
				myNameValueCollection.Add("i", id);
				myNameValueCollection.Add("c", "alive");
				response = Encoding.UTF8.GetString(myWebClient.UploadValues(new Uri(new Uri(BaseURL), "api.ashx"), myNameValueCollection));
			}
			catch (Exception e)
			{
				response = "ERROR:  " + e.Message;
			}

			// Any reply lacking "OK:" fails here, including the "ERROR:" text set when the request
			// throws, so exit code 2 covers bad login, bad URL and network failure alike.
			if (!response.Contains("OK:"))
			{
				Console.WriteLine("Panel returned an error or no response.  Wrong URL, username/password? Panel is down?");
				if (response != "")
				{
					Console.WriteLine("Returned response:  " + response);
				}
				return (2);
			}

			command = "running";
			response = "";
			try
			{
				// Replaces the "c" value in place; "u", "p" and "i" stay from the first request,
				// so the same credentials are sent.
				myNameValueCollection["c"] = command;
				// This first "running" reply is overwritten by the loop condition before it is
				// read, so two requests go out before the first check.
				response = Encoding.UTF8.GetString(myWebClient.UploadValues(new Uri(new Uri(BaseURL), "api.ashx"), myNameValueCollection));
				// Keep checking the machine - if it claims to be running, sleep for a second and then try again
				// Once it report back that it is not running, it is done, and we exit with a message
				while ((response = Encoding.UTF8.GetString(myWebClient.UploadValues(new Uri(new Uri(BaseURL), "api.ashx"), myNameValueCollection))).ToLower().Contains("true"))
				{
					Console.WriteLine("Server is still running");
					Thread.Sleep(1000);
				}
				Console.WriteLine("Server has stopped.");
			}
			catch (Exception e)
			{
				response = "ERROR: " + e.Message;
			}

			// Reached when the loop ends on a reply without "true", or when any request throws; a
			// thrown request leaves "ERROR:" here, so exit code 3 covers both panel errors and
			// failed calls.
			if (!response.Contains("OK:"))
			{
				Console.WriteLine("Panel returned an error response.");
				if (response != "")
				{
					Console.WriteLine(response);
				}
				return (3);
			}

			// Remove the indicator - it is up to the caller to process the return value
			// Parse the two possible returns vs. deal with it internally.  Otherwise you couldn't run this utility
			// from a batch file/users program
			Console.WriteLine(response.Substring(5));
			return (0);
        }
    }
}
