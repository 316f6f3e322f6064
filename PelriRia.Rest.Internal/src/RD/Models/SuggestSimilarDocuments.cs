/*
 * Result of a v2 similar-documents query. The constructor sets external_ids to an empty sequence,
 * so a fresh instance starts with no ids instead of null.
 */
using System.Collections.Generic;
using System.Net.Http;

namespace PelriRia.Rest.Internal.RD.Models
{
    public class SuggestSimilarDocuments
    {
        public IEnumerable<int> external_ids { get; set; }

        public SuggestModelInfos model { get; set; }

        public SuggestSimilarDocuments()
        {
            external_ids = System.Linq.Enumerable.Empty<int>();
        }
    }
}
