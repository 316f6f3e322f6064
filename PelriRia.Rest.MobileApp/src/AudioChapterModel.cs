/*
 * Describes one chapter of an audio playlist: its document, title, order and duration.
 */
namespace PelriRia.Rest.MobileApp.Models
{
    public class AudioChapterModel
    {
        public int DocumentId { get; set; }
        public string Title { get; set; }
        public int OrderId { get; set; }
        public double ChapterDuration { get; set; }
     }
}
