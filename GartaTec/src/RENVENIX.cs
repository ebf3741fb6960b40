/*
 * Provides symmetric TripleDES encryption of bytes and UTF-8 strings, with optional Base64 text,
 * and a master page that builds shared layout on each request. In the master page, Page_Load first
 * fills the application-wide stylesheet once through InitStyleSheet. It then enforces the IP
 * blacklist, the setup mode and HTTPS redirects, any of which can end the request early. Next it
 * calls UpdateNavBar, picks the stylesheet href from Application and Session values, and fills the
 * footer. Application state and the ASP.NET Cache hold values read from App_Data files, so the
 * files are read again only when a value is missing or the cache entry expires.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace GartaTec
{
  /// <summary>
  /// This class is for executing TripleDES encryption and decryption
  /// </summary>
  public class TripleDES
  {
    //init key and iv byte array
    private byte[] key = Encoding.ASCII.GetBytes("REPLACE_WITH_24_BYTE_KEY");
    /// <summary>
    /// Every instance uses these same two arrays for both directions, so data encrypted by one
    /// instance decrypts in any other; CreateEncryptor and CreateDecryptor reject a key that is not
    /// 16 or 24 bytes or an IV that is not 8 bytes.
    /// </summary>
    private byte[] iv = Encoding.ASCII.GetBytes("PLACEHLD");

    //constructor
    public TripleDES()
    {
      
    }
    //---------------------



    //start encryption methods-----------
    public byte[] encrypt(byte[] inputInBytes)
    {
      //set algorithm to TripleDES
      TripleDESCryptoServiceProvider tsp = new TripleDESCryptoServiceProvider();
      //create key and iv
      ICryptoTransform ict = tsp.CreateEncryptor(this.key, this.iv);

      //open i/o streams
      System.IO.MemoryStream ms = new System.IO.MemoryStream();
      // In Write mode each plaintext byte written to cs is transformed and pushed into ms, so ms
      // ends up holding the ciphertext.
      CryptoStream cs = new CryptoStream(ms, ict, CryptoStreamMode.Write);

      //do the work       
      cs.Write(inputInBytes, 0, inputInBytes.Length);
      // Pads and writes the last block (PKCS7 by default for this provider), so output is always a
      // multiple of 8 bytes: 5 input bytes give 8, and 8 input bytes give 16.
      cs.FlushFinalBlock();

      //get encrypted data
      ms.Position = 0;
      // ms is read before the streams are closed, because closing cs closes ms as well.
      byte[] output = new byte[ms.Length];
      ms.Read(output, 0, (int)ms.Length);

      //housekeeping
      cs.Close();
      ms.Close();

      //send back byte array
      return output;
    }

    //overloaded to accept whatever
    public byte[] encrypt(string plainText)
    {
      // UTF-8 is used here and in the string-returning decrypt methods, so any text round-trips; a
      // null string makes GetBytes throw.
      return this.encrypt(Encoding.UTF8.GetBytes(plainText));
    }

    public string Encrypt64(string plainText)
    {
      // Output pairs with Decrypt64 or Decrypt(string), which both undo the Base64 step before
      // decrypting.
      return System.Convert.ToBase64String(this.encrypt(Encoding.UTF8.GetBytes(plainText)));
    }
    //---------------------------

    //start decryption methods-------------
    public string Decrypt64(string input)
    {
      // Same result as Decrypt(string): Base64 decoding happens here, and the bytes go to
      // Decryptbyte.
      return this.Decryptbyte(System.Convert.FromBase64String(input));
    }

    public string Decrypt(string input)
    {
      //set algorithm to TripleDES
      TripleDESCryptoServiceProvider tsp = new TripleDESCryptoServiceProvider();
      //create key and iv
      ICryptoTransform ict = tsp.CreateDecryptor(this.key, this.iv);

      //open i/o streams
      System.IO.MemoryStream ms = new System.IO.MemoryStream();
      CryptoStream cs = new CryptoStream(ms, ict, CryptoStreamMode.Write);

      //what to decrypt: the Base64 text that Encrypt64 gives
      byte[] inputInBytes = System.Convert.FromBase64String(input);

      //do the work
      cs.Write(inputInBytes, 0, inputInBytes.Length);
      // Removes the padding; a wrong key or IV, or corrupted or truncated input, makes this throw
      // CryptographicException instead of returning garbage.
      cs.FlushFinalBlock();

      //get decrypted data
      ms.Position = 0;
      byte[] output = new byte[ms.Length];
      ms.Read(output, 0, (int)ms.Length);

      //housekeeping
      cs.Close();
      ms.Close();

      //send back string
      return Encoding.UTF8.GetString(output);
    }

    /// <summary>
    /// Byte-input counterpart of Decrypt(string) with no Base64 step; it takes the raw bytes that
    /// encrypt(string) returns.
    /// </summary>
    public string Decryptbyte(byte[] inputInbytes)
    {
      //set algorithm to TripleDES
      TripleDESCryptoServiceProvider tsp = new TripleDESCryptoServiceProvider();
      //create key and iv
      ICryptoTransform ict = tsp.CreateDecryptor(this.key, this.iv);

      //open i/o streams
      System.IO.MemoryStream ms = new System.IO.MemoryStream();
      CryptoStream cs = new CryptoStream(ms, ict, CryptoStreamMode.Write);

      //do the work
      cs.Write(inputInbytes, 0, inputInbytes.Length);
      cs.FlushFinalBlock();

      //get decrypted data
      ms.Position = 0;
      byte[] output = new byte[ms.Length];
      ms.Read(output, 0, (int)ms.Length);

      //housekeeping
      cs.Close();
      ms.Close();

      //send back string
      return Encoding.UTF8.GetString(output);
    }

    /// <summary>
    /// Inverse of encrypt(byte[]); bytes come back unchanged, with no text decoding.
    /// </summary>
    public Byte[] Decrypt(Byte[] inputInbytes)
    {
      //set algorithm to TripleDES
      TripleDESCryptoServiceProvider tsp = new TripleDESCryptoServiceProvider();
      //create key and iv
      ICryptoTransform ict = tsp.CreateDecryptor(this.key, this.iv);

      //open i/o streams
      System.IO.MemoryStream ms = new System.IO.MemoryStream();
      CryptoStream cs = new CryptoStream(ms, ict, CryptoStreamMode.Write);

      //do the work
      cs.Write(inputInbytes, 0, inputInbytes.Length);
      cs.FlushFinalBlock();

      //get decrypted data
      ms.Position = 0;
      byte[] output = new byte[ms.Length];
      ms.Read(output, 0, (int)ms.Length);

      //housekeeping
      cs.Close();
      ms.Close();
      //send back byte array
      return output;
    }
    ////end decryption methods------------
  }//end TripleDES class

  /// <summary>
  /// Master page whose Page_Load decides, per request, redirects, nav bar HTML, stylesheet hrefs
  /// and footer content.
  /// </summary>
  public class UGCCNG : System.Web.UI.MasterPage
  {
    protected HtmlHead head1;
    protected HtmlLink StyleSheet;
    protected HtmlLink StyleSheet2;
    protected ContentPlaceHolder head;
    protected HtmlGenericControl divnavbar;
    protected HtmlForm form1;
    protected ContentPlaceHolder ContentPlaceHolder1;
    protected HtmlGenericControl footerwrapper;
    protected HtmlGenericControl footer;

    protected void Page_Load(object sender, EventArgs e)
    {
      // InitStyleSheet can leave this value unset (force-refresh flag present or custom file
      // missing), so later requests keep calling it until it is set.
      if (this.Application["StyleSheet"] == null)
      {
        this.InitStyleSheet();
      }


      // check the IP based session



      if (this.Application["SessionIPBlacklist"] != null && this.Session["UserIP"] != null)
      {
        // Entries are compared exactly, so in "a,b" and "a, b" the second entry differs by its
        // leading space.
        string[] BlockedIPs = this.Application["SessionIPBlacklist"].ToString().Split(',');
        if (Array.IndexOf(BlockedIPs, this.Session["UserIP"].ToString()) > -1)
        {
          Session.Clear();
          // Redirect without an endResponse argument ends the response, so nothing below runs for
          // a blacklisted IP.
          Response.Redirect("~");
        }
      }
      // if Initial setup is needed, then redirect to the initial setup page
      if (Convert.ToBoolean(this.Application["InitialSetup"]) == true && this.Session["UserLoggedIn"] != null && (this.Session["UserType"].ToString() != "Admin"))
      {
        // While setup mode is on, logged-in non-admins are sent to the root; admins and anonymous
        // users go on.
        Response.Redirect("~", true);
      }

      // is configured to force redirection to HTTPS and this is not an HTTPS secure connection, is it localhost?, so we can redirect....
      if (!Request.IsSecureConnection && Convert.ToBoolean(this.Application["HTTPSRedirection"]) && !Request.IsLocal)
      {
        // Only the scheme changes here; path and query of the requested URL are kept.
        UriBuilder builder = new UriBuilder(Request.Url.ToString().Replace("http://", "https://"));

        // There's a DNS alias then the Url to use has been stored in the Application store
        if (this.Application["HTTPSRedirectionDNSAliasURL"] != null)
        {
          // The alias replaces the whole URL, so the requested path is dropped unless the alias
          // itself contains it.
          builder = new UriBuilder(this.Application["HTTPSRedirectionDNSAliasURL"].ToString());
        }

        builder.Port = Convert.ToInt16(this.Application["HTTPSSitePort"].ToString());
        Response.Redirect(builder.Uri.ToString(), false);
        // Passing false and calling CompleteRequest skips the rest of the pipeline without the
        // thread abort that endResponse true raises.
        System.Web.HttpContext.Current.ApplicationInstance.CompleteRequest();
        // Keeps the nav bar and stylesheet work from running for a request that is being
        // redirected.
        return;
      }

      UpdateNavBar();

      // Css Overrides
      if (Application["StyleSheetForceRuleRefresh"] != null)
      {
        // With the force-refresh flag set, both links lose their href, and admins get a script
        // that reloads the page, written straight into the response output.
        StyleSheet.Attributes.Remove("href");
        StyleSheet2.Attributes.Remove("href");
        if (Session["UserType"] != null && Session["UserType"].ToString() == "Admin")
        {
          Response.Output.WriteLine("<script type=\"text/javascript\">window.location.reload();</script>");
        }

      }

      // A per-session stylesheet takes priority over every application-level choice and is the
      // only case that fills both links.
      if (this.Application["StyleSheetForceRuleRefresh"] == null && Session["StyleSheets"] != null)
      {
        StyleSheet.Attributes.Remove("href");
        StyleSheet.Attributes.Add("href", Session["StyleSheets"].ToString());
        StyleSheet2.Attributes.Remove("href");
        StyleSheet2.Attributes.Add("href", Session["StyleSheets"].ToString());
      }
      else
      {
        // The following three checks run in order, and each later match overwrites href, so the
        // session's AdminForceLayoutRefresh wins over the mobile sheet, which wins over the
        // application sheet.
        if (this.Application["StyleSheetForceRuleRefresh"] == null && this.Application["StyleSheet"] != null)
        {
          StyleSheet.Attributes["href"] = this.Application["StyleSheet"].ToString();
          StyleSheet2.Attributes.Remove("href");
        }

        // apply site mode to layout style sheet (if applicable):mobile, fixed, responsive on desktop, and responsive on mobile
        if (this.Application["StyleSheetForceRuleRefresh"] == null && this.Application["ResponsiveSite"] != null && !Convert.ToBoolean(this.Application["ResponsiveSite"]) && this.Application["StyleSheetForceRuleRefresh"] == null && Session["MobileStyleSheet"] != null)
        {
          StyleSheet.Attributes["href"] = Session["MobileStyleSheet"].ToString();
          StyleSheet2.Attributes.Remove("href");
        }

        // apply Style sheet rule that is being forced against the session
        if (this.Application["StyleSheetForceRuleRefresh"] == null && Session["AdminForceLayoutRefresh"] != null)
        {
          StyleSheet.Attributes["href"] = Session["AdminForceLayoutRefresh"].ToString();
          StyleSheet2.Attributes.Remove("href");
        }

      }
      // The key depends on the chosen href: for href "/s/a.css" the key and probed path are
      // "/s/a.css/cssers.txt"; each distinct href is probed once per application lifetime.
      string StyleSheetPathAndFileName = this.StyleSheet.Attributes["href"] + "/cssers.txt";
      if (this.Application[StyleSheetPathAndFileName] == null)
      {
        // Set to false before probing, so a missing file or a first line other than yes/true
        // (case-insensitive) is cached as false and never read again.
        this.Application[StyleSheetPathAndFileName] = false;
        if (System.IO.File.Exists(this.MapPath(StyleSheetPathAndFileName)))
        {
          System.IO.TextReader tr = new System.IO.StreamReader(this.MapPath(StyleSheetPathAndFileName));
          String LineFromFile = tr.ReadLine();
          tr.Close();
          if (!String.IsNullOrEmpty(LineFromFile))
          {
            if (LineFromFile.ToLower() == "yes" || LineFromFile.ToLower() == "true")
            {
              this.Application[StyleSheetPathAndFileName] = true;
            }
          }
        }
      }
      // Copies the cached flag into the session for every request, including false.
      this.Session["forceallowcssoverrides"] = this.Application[StyleSheetPathAndFileName];

      // Footer
      Tools renvenixTools = new Tools();
      footer.InnerHtml = renvenixTools.Sitefooter();
      // Only admins in setup mode see the banner appended after the regular footer.
      if (Convert.ToBoolean(this.Application["InitialSetup"]) == true && this.Session["UserLoggedIn"] != null && this.Session["UserType"].ToString() == "Admin")
      {
        footer.InnerHtml += "<p class=\"initialsetupbar\">Site Setup Mode Activated</p>";
      }

      // Account for internet explorer
      if (this.Application["StyleSheetForceRuleRefresh"] == null && this.Application["IEStyleSheet"] == null)
      {
        // The result is stored in Application, so the file system is checked only once; removing
        // or adding the file later has no effect until the application restarts.
        if (System.IO.File.Exists(System.IO.Path.Combine(this.MapPath(string.Empty), "StyleSheets", "stylesheetie.css")))
        {
          this.Application["IEStyleSheet"] = true;
        }
        else
        {
          this.Application["IEStyleSheet"] = false;
        }
      }

      if (this.Application["StyleSheetForceRuleRefresh"] == null && Convert.ToBoolean(this.Application["IEStyleSheet"]))
      {
        // The conditional comment is honoured only by Internet Explorer; other browsers treat the
        // whole Literal as a plain comment.
        Literal IECssOverride = new Literal
        {
          Text = @"<!--[if IE]><link href=""/StyleSheets/stylesheetie.css"" rel=""stylesheet"" /><![endif]-->"
        };
        this.head1.Controls.Add(IECssOverride);
      }

      footerwrapper.Visible = true;
      // The whole footer area becomes a link to the site root.
      footerwrapper.Attributes["onclick"] = "window.location='/'";

      // The footer stays visible unless the presentation mode string matches this value exactly.
      if (this.Application["RENVENIXPresentationMode"] != null && this.Application["RENVENIXPresentationMode"].ToString() == "RENVENIX")
      {
        footerwrapper.Visible = false;
        footer.Visible = false;
      }
    }

    /// <summary>
    /// Sets Application["StyleSheet"] from the first line of the custom stylesheet file, falling
    /// back to a fixed path when the line is empty or names no existing file.
    /// </summary>
    private void InitStyleSheet()
    {
      Tools renvenixTools = new Tools();
      // Get Style sheet name from file (if lost)
      String RENVENIXDefaultStyleSheetFileName = System.IO.Path.Combine(this.MapPath("~/App_Data"), "stylesheet.txt");
      String RENVENIXCustomStyleSheetFileName = System.IO.Path.Combine(this.MapPath("~/App_Data"), "RENVENIXCustomStyleSheet.txt");

      // is this a custom implementation?.........
      if (!System.IO.File.Exists(RENVENIXCustomStyleSheetFileName))
      {
        try
        {
          if (System.IO.File.Exists(RENVENIXDefaultStyleSheetFileName))
          {
            // The default file is copied only when the custom file is missing; from then on only
            // the custom file is read, so later edits to the default have no effect.
            System.IO.File.Copy(RENVENIXDefaultStyleSheetFileName, RENVENIXCustomStyleSheetFileName);
          }
        }
        catch
        {
          // A failed copy is only logged; the load below is then skipped if the custom file still
          // does not exist.
          renvenixTools.Log("Unable to copy stylesheet.txt to RENVENIXCustomStyleSheet.txt", string.Empty, string.Empty);
        }
      }

      // ok, now do the initial load
      if (this.Application["StyleSheetForceRuleRefresh"] == null && System.IO.File.Exists(RENVENIXCustomStyleSheetFileName))
      {
        try
        {
          // Get Style sheet name from file
          System.IO.TextReader tr = new System.IO.StreamReader(RENVENIXCustomStyleSheetFileName);
          String LineFromFile = tr.ReadLine();
          tr.Close();

          // MapPath turns the virtual path in the line into a disk path so the file can be
          // checked; an invalid path throws and is handled by the catch below.
          if (!String.IsNullOrEmpty(LineFromFile) && (System.IO.File.Exists(this.MapPath(LineFromFile))))
          {
            this.Application["StyleSheet"] = LineFromFile;
          }
          else
          {
            this.Application["StyleSheet"] = "/StyleSheets/corporate-alex-doe.css";
          }
        }
        catch (Exception e)
        {
          renvenixTools.Log("Default Style Sheet: " + e.Message, string.Empty, string.Empty);
          this.Application["StyleSheet"] = "/StyleSheets/corporate-alex-doe.css";
        }
      }
    }

    /// <summary>
    /// Builds the nav bar HTML from a text file whose lines have the form "[c|html]", where c picks
    /// the visibility rule; lines starting with ';' are ignored.
    /// </summary>
    private void UpdateNavBar()
    {

      Tools renvenixTools = new Tools();

      // check the cache for the nav bar contents from the file

      if (this.Cache["NavBarFileContents"] == null)
      {
        String LineRead = string.Empty;
        String NavBarFileContents = string.Empty;
        // Setup mirrors InitStyleSheet: the default file is copied to the custom file once, and
        // then only the custom file is read.
        String NavBarFile = System.IO.Path.Combine(this.MapPath("~/App_Data"), "CustomNavBar.txt");
        String NavBarFileDefault = System.IO.Path.Combine(this.MapPath("~/App_Data"), "DefaultNavBar.txt");

        // setup custom navbar if mising
        if (!System.IO.File.Exists(NavBarFile))
        {
          try
          {
            if (System.IO.File.Exists(NavBarFileDefault))
            {
              System.IO.File.Copy(NavBarFileDefault, NavBarFile);
            }
          }
          catch
          {
            renvenixTools.Log("Nav Bar Custom File Error", string.Empty, string.Empty);
            // When the copy fails, the default file is read directly; if neither file exists, the
            // StreamReader below throws and nothing here catches it.
            NavBarFile = NavBarFileDefault;
          }

        }

        // read the nav bar
        System.IO.TextReader tr = new System.IO.StreamReader(NavBarFile);
        while ((LineRead = tr.ReadLine()) != null)
        {
          if (!LineRead.StartsWith(";"))
          {
            // Lines are joined with a NUL separator, a character that cannot occur in a text line,
            // so splitting on it later restores them exactly; blank lines are kept.
            NavBarFileContents = NavBarFileContents + LineRead + (char)0;
          }
        }

        tr.Close();
        //trim off the end params
        NavBarFileContents = NavBarFileContents.TrimEnd((char)0);
        // update the application cache
        this.Cache.Insert("NavBarFileContents", NavBarFileContents, null, DateTime.Now.AddHours(1), new System.TimeSpan(0));
      }

      // Process the content
      String NavBarContent = string.Empty;

      int curline = 0;
      // curline counts lines of the cached string, which excludes ';' lines, so a logged number
      // can be lower than the line's position in the file.
      foreach (string nextline in this.Cache["NavBarFileContents"].ToString().Split((char)0))
      {
        curline += 1;

        //  Filter comments first (on the big string ^^)
        if (!nextline.StartsWith(";") && !String.IsNullOrEmpty(nextline))
        {
          // Check that we are in fact on a line with a valid command then do content translation (if applicable)
          if (nextline.StartsWith("[") && nextline.EndsWith("]") && nextline.Length > 4 && nextline.Substring(2, 1) == "|")
          {
            String LocalNavBarCommand = nextline.Substring(1, 1);
            string LocalNavBarContent = nextline.Substring(3, nextline.Length - 4);


            // Placeholders are replaced with HTML from the RENVENIX_Nav global resources; a
            // missing resource key gives null, and Replace with null removes the placeholder.
            if (LocalNavBarContent.Contains<char>('%'))
            {
              LocalNavBarContent = LocalNavBarContent.Replace("%AdminIcon%", (String)GetGlobalResourceObject("RENVENIX_Nav", "AdminIcon"));
              LocalNavBarContent = LocalNavBarContent.Replace("%LoginHTML%", (String)GetGlobalResourceObject("RENVENIX_Nav", "LoginHTML"));
              LocalNavBarContent = LocalNavBarContent.Replace("%LogoffHTML%", (String)GetGlobalResourceObject("RENVENIX_Nav", "LogoffHTML"));
              LocalNavBarContent = LocalNavBarContent.Replace("%HomeHTML%", (String)GetGlobalResourceObject("RENVENIX_Nav", "HomeHTML"));

              LocalNavBarContent = LocalNavBarContent.Replace("%ResponsiveSiteIcon%", (String)GetGlobalResourceObject("RENVENIX_Nav", "ResponsiveSiteHTML"));
              LocalNavBarContent = LocalNavBarContent.Replace("%WebsSiteVisitorListIcon%", (String)GetGlobalResourceObject("RENVENIX_Nav", "WebsSiteVisitorListIcon"));
              LocalNavBarContent = LocalNavBarContent.Replace("%MainApplicationNavIcon%", (String)GetGlobalResourceObject("RENVENIX_Nav", "MainApplicationNavIcon"));
              LocalNavBarContent = LocalNavBarContent.Replace("%SQLManagerIcon%", (String)GetGlobalResourceObject("RENVENIX_Nav", "SQLManagerIcon"));
              LocalNavBarContent = LocalNavBarContent.Replace("%HelpIcon%", (String)GetGlobalResourceObject("RENVENIX_Nav", "HelpIcon"));
              LocalNavBarContent = LocalNavBarContent.Replace("%ForumAdminIcon%", (String)GetGlobalResourceObject("RENVENIX_Nav", "ForumAdminIcon"));
            }
            LocalNavBarContent = LocalNavBarContent.Replace("%AdminIcon%", (String)GetGlobalResourceObject("RENVENIX_Nav", "AdminIcon"));

            // The command letter is matched case-insensitively, so "[A|…]" acts like "[a|…]".
            switch (LocalNavBarCommand.ToLower())
            {
              // Show Always
              case "a":

                NavBarContent += LocalNavBarContent;
                break;

              // Show Logged In
              case "l":

                // Needs both a recorded IP and the logged-in flag in the session.
                if (this.Session["UserIP"] == null || this.Session["UserLoggedIn"] == null)
                {
                  break;
                }

                NavBarContent += LocalNavBarContent;
                break;

              // Show Admin Logged In
              case "d":

                // Only checks UserType, with no check of UserLoggedIn.
                if (this.Session["UserType"] == null || this.Session["UserType"].ToString() != "Admin")
                {
                  break;
                }

                NavBarContent += LocalNavBarContent;
                break;

              // Hidden once signed in
              case "h":
                // Any session with a recorded IP hides these entries, whether or not the user is
                // logged in.
                if (this.Session["UserIP"] != null)
                {
                  break;
                }

                NavBarContent += LocalNavBarContent;
                break;

              // Show forum admins
              case "f":
                if (this.Session["UserIP"] == null || this.Session["ForumIsAdmin"] == null)
                {
                  break;
                }
                // The session value is substituted as text into the HTML, after the other
                // placeholders were already replaced.
                NavBarContent += LocalNavBarContent.Replace("%ForumIsAdmin%", this.Session["ForumIsAdmin"].ToString());
                break;

              default:
                // Unknown command letters drop the line and log it; no HTML is emitted for it.
                renvenixTools.Log("Nav Bar Not Configured " + curline.ToString(), string.Empty, string.Empty);
                break;

            }
          }
          else
          {
            renvenixTools.Log("Nav Bar Not Configured. Line: " + curline.ToString(), string.Empty, string.Empty);
          }
        }


      }

      // Update the content

      divnavbar.InnerHtml = NavBarContent;

    }
  }//end RENVENIX.master.cs class
}
