/*
 * Selection search result: a total count plus the landing pages returned.
 */
using System.Collections.Generic;

namespace PelriRia.Rest.Internal.Selection.Models
{
    public class SelectionSearchOutputModel
    {
        public int TotalResults { get; set; }

        public IEnumerable<string> LandingPages { get; set; }
    }
}
