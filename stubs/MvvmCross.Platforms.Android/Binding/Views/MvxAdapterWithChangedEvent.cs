// Replacement of MvvmCross MvxAdapterWithChangedEvent: an MvxAdapter that tells when its items change.
using System;
using System.Collections.Specialized;
using Android.Content;

namespace MvvmCross.Platforms.Android.Binding.Views
{
    public class MvxAdapterWithChangedEvent : MvxAdapter
    {
        public MvxAdapterWithChangedEvent(Context context) : base(context)
        {
        }

        public event EventHandler<NotifyCollectionChangedEventArgs> DataSetChanged;

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            DataSetChanged?.Invoke(this, e);
        }
    }
}
