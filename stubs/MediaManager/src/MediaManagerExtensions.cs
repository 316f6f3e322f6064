// Stand-in for Plugin.MediaManager's extension methods.
using MediaManager.Playback;

namespace MediaManager
{
    public static class MediaManagerExtensions
    {
        public static bool IsPlaying(this IMediaManager mediaManager)
        {
            return mediaManager.State == MediaPlayerState.Playing;
        }

        /// <summary>Binds the player to the activity hosting it; the stand-in keeps it for reference only.</summary>
        public static void Init(this IMediaManager mediaManager, object activity)
        {
            if (mediaManager is MediaManagerImplementation implementation)
                implementation.Activity = activity;
        }
    }
}
