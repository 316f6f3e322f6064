// Stand-in for Plugin.MediaManager's media item event arguments.
using System;
using MediaManager.Library;

namespace MediaManager.Media
{
    public class MediaItemEventArgs : EventArgs
    {
        public MediaItemEventArgs(IMediaItem mediaItem)
        {
            MediaItem = mediaItem;
        }

        public IMediaItem MediaItem { get; }
    }

    public class MediaItemFailedEventArgs : MediaItemEventArgs
    {
        public MediaItemFailedEventArgs(IMediaItem mediaItem, Exception exeption, string message) : base(mediaItem)
        {
            Exeption = exeption;
            Message = message;
        }

        public Exception Exeption { get; }

        public string Message { get; }
    }
}
