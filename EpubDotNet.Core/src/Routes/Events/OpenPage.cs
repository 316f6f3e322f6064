/*
 * JSON model, with camelCase keys, of one open page inside a spine item. It holds the page index
 * and page count within that item, the item's idref and the item's index in the spine.
 * PageChangedArg carries an array of these.
 */
using Newtonsoft.Json;

namespace EpubDotNet.Core.Routes.Events
{
    [System.Serializable]
    public sealed class OpenPage
    {
        [JsonProperty("spineItemPageIndex")]
        public int SpineItemPageIndex { get; set; }

        [JsonProperty("spineItemPageCount")]
        public int SpineItemPageCount { get; set; }

        [JsonProperty("idref")]
        public string IdRef { get; set;}

        [JsonProperty("spineItemIndex")]
        public int SpineItemIndex { get; set; }

        public OpenPage(int spineItemPageIndex, int spineItemPageCount, string idRef, int spineItemIndex)
        {
            SpineItemPageIndex = spineItemPageIndex;
            SpineItemPageCount = spineItemPageCount;
            IdRef = idRef;
            SpineItemIndex = spineItemIndex;
        }

        public OpenPage() { }
    }
}
