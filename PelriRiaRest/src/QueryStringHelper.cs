using System;
using System.Collections.Generic;
using System.Linq;

namespace PelriRia.Rest
{
    public static class QueryStringHelper
    {
        /// <summary>
        /// "key=value&amp;..." with keys and values URL-encoded; the caller puts the "?".
        /// </summary>
        public static string ToQueryString(this IDictionary<string, string> parameters)
        {
            return string.Join("&", parameters.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value ?? string.Empty)));
        }
    }
}
