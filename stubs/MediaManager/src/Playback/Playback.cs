// Stand-in for Plugin.MediaManager's playback types.
using System;

namespace MediaManager.Playback
{
    public enum MediaPlayerState
    {
        Stopped,
        Loading,
        Playing,
        Paused,
        Failed
    }

    public enum RepeatMode
    {
        Off,
        One,
        All
    }

    public class PositionChangedEventArgs : EventArgs
    {
        public PositionChangedEventArgs(TimeSpan position)
        {
            Position = position;
        }

        public TimeSpan Position { get; }
    }
}
