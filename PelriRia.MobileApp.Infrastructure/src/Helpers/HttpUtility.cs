/*
 * Splits a URL query string into a name-to-value dictionary and URL-decodes both names and values.
 * The public overloads check their arguments, strip one leading '?' and fill an HttpQSCollection
 * through the internal parser. That collection's ToString joins the pairs back into
 * "name=value&..." text.
 */
namespace PelriRia.MobileApp.Infrastructure.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Net;
    using System.Text;

    public sealed class HttpUtility
    {
        public static Dictionary<string, string> ParseQueryString(string query)
        {
            return ParseQueryString(query, Encoding.UTF8);

        }

        public static Dictionary<string, string> ParseQueryString(string query, Encoding encoding)
        {
            if (query == null)
                throw new ArgumentNullException("query");
            if (encoding == null)
                throw new ArgumentNullException("encoding");
            // An empty query or a lone "?" gives an empty collection.
            if (query.Length == 0 || (query.Length == 1 && query[0] == '?'))
                return new HttpQSCollection();

            if (query[0] == '?')
                query = query.Substring(1);

            HttpQSCollection result = new HttpQSCollection();
            ParseQueryString(query, encoding, result);
            return result;
        }


        internal static void ParseQueryString(string query, Encoding encoding, Dictionary<string, string> result)
        {
            if (query.Length == 0)
                return;

            // HTML entities are decoded before splitting, so "&amp;" turns into '&' and acts as a
            // pair separator.
            string decoded = WebUtility.HtmlDecode(query);
            int decodedLength = decoded.Length;
            int namePos = 0;
            bool first = true;
            // Example: "a=1&b=x%20y" yields name "a" from Substring(0, 1) and value "1"; namePos
            // then moves to 4, past the '&'. The second pass finds no '&', so the value runs to
            // the end, "x%20y" decodes to "x y", and namePos becomes -1 to end the loop.
            while (namePos <= decodedLength)
            {
                int valuePos = -1, valueEnd = -1;
                for (int q = namePos; q < decodedLength; q++)
                {
                    // Only the first '=' splits a pair, so "a=b=c" gives name "a" and value "b=c".
                    if (valuePos == -1 && decoded[q] == '=')
                    {
                        valuePos = q + 1;
                    }
                    else if (decoded[q] == '&')
                    {
                        valueEnd = q;
                        break;
                    }
                }

                // A second '?' is skipped here; "??x=1" reaches this parser as "?x=1" and still
                // yields name "x".
                if (first)
                {
                    first = false;
                    if (decoded[namePos] == '?')
                        namePos++;
                }

                string name;
                // A pair with no '=' gets a null name and its whole text as the value.
                // Such a pair is not added, since Dictionary.Add throws on a null key.
                if (valuePos == -1)
                {
                    name = null;
                    valuePos = namePos;
                }
                else
                {
                    name = WebUtility.UrlDecode(decoded.Substring(namePos, valuePos - namePos - 1));

                }

                // With no '&' left, this is the last pair. A trailing '&', as in "a=1&", leaves
                // namePos equal to the length, so one more pass yields an empty nameless pair,
                // which is dropped before the loop ends.
                if (valueEnd < 0)
                {
                    namePos = -1;
                    valueEnd = decoded.Length;
                }
                else
                {
                    namePos = valueEnd + 1;
                }
                string value = WebUtility.UrlDecode(decoded.Substring(valuePos, valueEnd - valuePos));

                if (name != null)
                    result.Add(name, value);
                if (namePos == -1)
                    return;
            }
        }

        sealed class HttpQSCollection: Dictionary<string, string>
        {
            public override string ToString()
            {
                int count = Count;
                if (count == 0)
                    return String.Empty;
                StringBuilder sb = new StringBuilder();
                var keys = (Keys);
                foreach (var key in keys)
                {
                    // Names and values are written as stored, decoded and not re-encoded, in the
                    // order of Keys.
                    sb.AppendFormat("{0}={1}&", key, this[key]);

                }
                // Drops the '&' appended after the last pair.
                if (sb.Length > 0)
                    sb.Length--;

                return sb.ToString();

            }
        }
    }
}
