/*
 * JSON payload for a page change. It holds the spine item count, the currently open pages as
 * OpenPage entries, the epub name, and the current location as idref and contentCFI. These two
 * keys use the same spelling as the bookmark model.
 */
using Newtonsoft.Json;

namespace EpubDotNet.Core.Routes.Events
{
    [System.Serializable]
    public sealed class PageChangedArg
    {
        [JsonProperty("spineItemCount")]
        public int SpineItemCount { get; set; }

        [JsonProperty("openPages")]
        public OpenPage[] OpenPages { get; set; }

        [JsonProperty("epubName")]
        public string EpubName { get; set; }

        [JsonProperty("idref")]
        public string IdRef { get; set; }

        [JsonProperty("contentCFI")]
        public string ContentCFI { get; set; }

        public PageChangedArg(int spineItemCount, OpenPage[] openPages, string epubName, string idRef, string contentCFI)
        {
            SpineItemCount = spineItemCount;
            OpenPages = openPages;
            EpubName = epubName;
            IdRef = idRef;
            ContentCFI = contentCFI;
        }

        public PageChangedArg() { }
    }
}
