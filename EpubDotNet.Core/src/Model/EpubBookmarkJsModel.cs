/*
 * Bookmark as exchanged in JSON, with a nullable Id, page number, progress and page text, and a
 * location under the lower-case contentCFI and idref keys.
 */
using Newtonsoft.Json;

namespace EpubDotNet.Core.Model
{
    public class EpubBookmarkJsModel
    {
        public int? Id { get; set; }

        public int PageNumber { get; set; }

        public decimal Progress { get; set; }

        public string PageText { get; set; }

        [JsonProperty(PropertyName = "contentCFI")]
        public string ContentCFI { get; set; }

        [JsonProperty(PropertyName = "idref")]
        public string IdRef { get; set; }
    }
}
