using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelmeto.Extensions
{
    /// <summary>
    /// URL extensions.
    /// </summary>
    public static class UrlExtensions
    {
        /// <summary> Gets the parameter value from URL. </summary>
        /// <returns> The query parameter value. </returns>
        /// <param name="url">The URL.</param>
        /// <param name="parameterName">The parameter name.</param>
        public static string GetQueryParameterValue(this string url, string parameterName)
        {
            // A missing parameter and a URL with no query both give null. A parameter written
            // without a value gives "".
            Dictionary<string, string> parameters = GetQueryParameters(url);
            if (!parameters.TryGetValue(parameterName, out string item))
            {
                return null;
            }
            return item;
        }

        /// <summary> Gets the query parameters. </summary>
        /// <returns>The query parameters.</returns>
        /// <param name="url"> The URL. </param>
        public static System.Collections.Generic.Dictionary<string, string> GetQueryParameters(this string url)
        {
            
            Dictionary<string, string> nvc = new Dictionary<string, string>();
            // Only text after the first '?' is read. A '#' part is not split off, so it stays in
            // the last value.
            var qmIndex = url.IndexOf("?", StringComparison.Ordinal);
            if (qmIndex < 0)
            {
                return nvc;
            }

            // A trailing '?' with nothing after it gives an empty dictionary.
            var data = url.Substring(qmIndex+1);
            if (data.Length==0)
            {
                return nvc;
            }

            // Both '&' and ';' separate pairs. Empty pieces such as those from "&&" are dropped.
            var parameters = data.Split(new [] { '&', ';' }, StringSplitOptions.RemoveEmptyEntries);
            // A value holding '=' is joined back, so "a=b=c" gives "b=c". Both "a=" and "a" give
            // "".
            var connectedParameters = parameters.Select(parameter => parameter.Split(new [] { '=' }, StringSplitOptions.RemoveEmptyEntries)).GroupBy(parts => parts[0],
                                parts => parts.Length > 2 ? string.Join("=", parts, 1, parts.Length - 1)
                                      : parts.Length > 1 ? parts[1]
                                      : "");
            // Repeated names are merged with commas, so "?id=1&id=2" gives "1,2". Keys are
            // case-sensitive and nothing is URL-decoded.
            return connectedParameters.ToDictionary(grouping => grouping.Key, grouping => string.Join(",", grouping));
        }
    }
}
