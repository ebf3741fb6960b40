using System.Web;

namespace GartaTec
{
    /// <summary>Request helpers the pages use for their sign-in checks.</summary>
    public static class mdl
    {
        /// <summary>The client's address; sign-in stores a session value under it.</summary>
        public static string myip()
        {
            return HttpContext.Current.Request.UserHostAddress;
        }

        /// <summary>The site's address with no trailing slash.</summary>
        public static string myurlns()
        {
            return HttpContext.Current.Request.Url.GetLeftPart(System.UriPartial.Authority);
        }
    }
}
