// Stand-in for Plugin.MediaManager's media items.
using System;

namespace MediaManager.Library
{
    public interface IMediaItem
    {
        string Id { get; }
        string MediaUri { get; set; }
        string ImageUri { get; set; }
        string Title { get; set; }
        string DisplayTitle { get; set; }
        TimeSpan Duration { get; set; }
    }

    public class MediaItem : IMediaItem
    {
        public MediaItem(string mediaUri)
        {
            MediaUri = mediaUri;
        }

        public string Id { get; } = Guid.NewGuid().ToString();
        public string MediaUri { get; set; }
        public string ImageUri { get; set; }
        public string DisplayImageUri { get; set; }
        public string AlbumImageUri { get; set; }
        public object Image { get; set; }
        public object DisplayImage { get; set; }
        public string Title { get; set; }
        public string DisplayTitle { get; set; }
        public TimeSpan Duration { get; set; }
    }
}
