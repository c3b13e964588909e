/*
 * Adds, replaces or removes one query-string parameter in an absolute URL, in both string and Uri
 * forms. The string methods wrap the Uri ones. Those parse the query with
 * HttpUtility.ParseQueryString and change the key made of prefix plus name. They then rebuild the
 * URL from the text before '?' plus the re-encoded query.
 */
namespace MVCUI
{
    using System;
    using System.Linq;
    using System.Web;

    public static class UrlExtensions
    {
        public static string SetUrlParameter(this string url, string paramName, string value, string prefix)
        {
            // A null or empty value returns the URL untouched, so this method cannot blank out a
            // parameter; RemoveUrlParameter does that.
            if (string.IsNullOrEmpty(value))
                return url;

            return SetParameter(new Uri(url), paramName, value, prefix).ToString();
        }

        public static string RemoveUrlParameter(this string url, string paramName, string prefix)
        {
            return DeleteParameter(new Uri(url), paramName, prefix).ToString();
        }

        public static Uri SetParameter(this Uri url, string paramName, string value, string prefix)
        {
            var parms = HttpUtility.ParseQueryString(url.Query);
            // Assigning replaces every existing value of that key. For example, ?grid_page=2 with
            // prefix grid_, name page and value 3 becomes ?grid_page=3.
            parms[prefix + paramName] = value;

            return new Uri(string.Format("{0}?{1}", AbsoluteUriExcludingQuery(url), parms));
        }

        public static string AbsoluteUriExcludingQuery(this Uri url)
        {
            return url.AbsoluteUri.Split('?').FirstOrDefault() ?? string.Empty;
        }

        public static Uri DeleteParameter(this Uri url, string paramName, string prefix)
        {
            var parms = HttpUtility.ParseQueryString(url.Query);
            parms.Remove(prefix + paramName);
            return new Uri(string.Format("{0}?{1}", AbsoluteUriExcludingQuery(url), parms));
        }
    }
}
