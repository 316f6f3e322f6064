/*
 * One chapter of an audiobook playlist as read from JSON. The file name and media URL are marked
 * JsonIgnore, so Newtonsoft neither reads nor writes them.
 */
using Newtonsoft.Json;
namespace PelriRia.MobileApp.Business.Products.RemoteModels
{
    public class AudioChapterModel
    {
        public int DocumentId { get; set; }

        public string Title { get; set; }

        public int OrderId { get; set; }

        public double ChapterDuration { get; set; }

        [JsonIgnore]
        public string ChapterFileName { get; set; }

        public double Size { get; set; }

        public double ChapterRealDuration { get; set; }

        [JsonIgnore]
        public string MediaUrl { get; set; }
    }
}
