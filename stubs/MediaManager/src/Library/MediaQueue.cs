// Stand-in for Plugin.MediaManager's play queue: the items and the index of the one playing.
using System.Collections.ObjectModel;

namespace MediaManager.Library
{
    public class MediaQueue : Collection<IMediaItem>
    {
        public int CurrentIndex { get; set; }

        public IMediaItem Current => CurrentIndex >= 0 && CurrentIndex < Count ? this[CurrentIndex] : null;

        public bool HasNext => CurrentIndex + 1 < Count;

        public bool HasPrevious => CurrentIndex > 0 && Count > 0;

        protected override void ClearItems()
        {
            base.ClearItems();
            CurrentIndex = 0;
        }
    }
}
