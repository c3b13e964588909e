/*
 * Extension methods that add, replace or remove one query-string parameter of an absolute URL,
 * rebuilding it from the part before '?' plus the re-encoded query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;


namespace MVCUI
{
    public static class UrlExtensions
    {
        /// <summary>
        /// A null or empty value returns the URL unchanged, so clearing a parameter needs
        /// RemoveUrlParameter; new Uri throws on a relative or malformed string.
        /// </summary>
        public static string SetUrlParameter(this string url, string paramName, string value,string prefix)
        {
            if (string.IsNullOrEmpty(value)) return url;
                return SetParameter(new Uri(url), paramName, value,prefix).ToString();
        }
        public static string RemoveUrlParameter(this string url, string paramName, string prefix)
        {
            return DeleteParameter(new Uri(url), paramName, prefix).ToString();
        }

        public static Uri SetParameter(this Uri url, string paramName, string value,string prefix)
        {
            var p = HttpUtility.ParseQueryString(url.Query);
            // The key is prefix + paramName, so prefix g_ and name page set g_page, overwriting
            // any earlier value.
            p[prefix+paramName] = value;
            return new Uri(
                url.AbsoluteUriExcludingQuery() + '?' + p.ToString()
                );
        }

        public static string AbsoluteUriExcludingQuery(this Uri url)
        {
            return url.AbsoluteUri.Split('?').FirstOrDefault() ?? string.Empty;
        }

        public static Uri DeleteParameter(this Uri url,string paramName,string prefix)
        {
            var p = HttpUtility.ParseQueryString(url.Query);
            p.Remove(prefix + paramName);
            return new Uri(
                url.AbsoluteUriExcludingQuery() + '?' + p.ToString()
                );
        }
        
    }
}
