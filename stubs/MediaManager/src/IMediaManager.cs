// Stand-in for Plugin.MediaManager's IMediaManager: the members the app calls.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MediaManager.Library;
using MediaManager.Media;
using MediaManager.Playback;

namespace MediaManager
{
    public interface IMediaManager
    {
        MediaQueue Queue { get; }
        MediaPlayerState State { get; }
        TimeSpan Position { get; }
        TimeSpan Duration { get; }
        VolumeManager Volume { get; }
        NotificationManager Notification { get; }
        Dictionary<string, string> RequestHeaders { get; }
        bool PlayNextOnFailed { get; set; }
        RepeatMode RepeatMode { get; set; }

        event EventHandler<PositionChangedEventArgs> PositionChanged;
        event EventHandler<MediaItemEventArgs> MediaItemChanged;
        event EventHandler<MediaItemEventArgs> MediaItemFinished;
        event EventHandler<MediaItemFailedEventArgs> MediaItemFailed;

        Task Play();
        Task Play(IEnumerable<IMediaItem> items);
        Task Pause();
        Task Stop();
        Task<bool> PlayQueueItem(int index);
        Task<bool> PlayQueueItem(IMediaItem item);
        Task SeekTo(TimeSpan position);
        Task StepForward();
        Task StepBackward();
        Task<bool> PlayNext();
        Task<bool> PlayPreviousOrSeekToStart();
    }

    public class VolumeManager
    {
        /// <summary>
        /// A stored flag only, as nothing here makes sound; in MediaManager, setting it mutes the
        /// player.
        /// </summary>
        public bool Muted { get; set; }
    }

    public class NotificationManager
    {
        /// <summary>
        /// Stored only; no notification is shown here.
        /// </summary>
        public bool ShowNavigationControls { get; set; } = true;
    }
}
