/*
 * One chapter of an audio playlist, with its order and two durations in seconds, as held in
 * AudioInfoOutputModel.PlaylistModel.
 */
namespace PelriRia.Rest.Internal.Streaming.Model
{
    public class AudioChapterOutputModel
    {
        public int DocumentId { get; set; }

        public string Title { get; set; }

        public int OrderId { get; set; }

        /// <summary>
        /// In seconds
        /// </summary>
        public double ChapterDuration { get; set; }

        /// <summary>
        /// In seconds
        /// </summary>
        public double ChapterRealDuration { get; set; }
    }
}
