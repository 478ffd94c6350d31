/*
 * Provides static string helpers that split a value at the first separator character and rebuild a
 * URL on a different site address.
 */
using System;

namespace MTEngine
{
    public class Share
    {
        // 切分字符串，返回 split 之前的字符串串
        public static string Get1String(string value, char split)
        {
            string split1 = value;

            if (value == null)
                return "";

            if (value.Length < 1)
                return "";

            int spa = value.IndexOf(split);

            // With no separator, the result is an empty string rather than the whole value.
            if (spa < 0)
                return "";

            split1 = value.Substring(0, spa);

            return split1;
        }

        // 切分字符串，返回 split 之后的字符串串
        public static string Get2String(string value, char split)
        {
            string split2 = value;

            if (value == null)
                return "";

            if (value.Length < 1)
                return "";

            int spa = value.IndexOf(split);

            if (spa < 0)
                return "";

            // Only the first separator counts: splitting a|b|c on | gives b|c.
            split2 = value.Substring(spa + 1);

            return split2;
        }

        // 网站地址不为空时，把 url 的 "http://主机" 换成它，路径和参数不变
        public static string SiteUrl(string url, string siteAddress)
        {
            if (siteAddress == null || siteAddress.Trim().Length < 1)
                return url;

            // Finds the first slash after the double slash, which is where the path starts.
            int iPath = url.IndexOf('/', url.IndexOf("//") + 2);

            // Trailing slashes on the site address are removed, so a site address ending in /
            // combined with a path /p? gives a single slash before p?. A URL with no path gets
            // just /.
            return siteAddress.Trim().TrimEnd('/') + (iPath < 0 ? "/" : url.Substring(iPath));
        }

    }
}
