// Stand-in for Plugin.MediaManager's CrossMediaManager: the one audio player of the device.
using System;

namespace MediaManager
{
    public static class CrossMediaManager
    {
        private static readonly Lazy<IMediaManager> current = new Lazy<IMediaManager>(() => new MediaManagerImplementation());

        public static IMediaManager Current => current.Value;
    }
}
