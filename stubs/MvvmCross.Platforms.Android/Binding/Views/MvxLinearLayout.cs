// Replacement of MvvmCross MvxLinearLayout: a LinearLayout whose children are the rows of its adapter.
using System.Collections;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Widget;
using MvvmCross.Platforms.Android.Core;

namespace MvvmCross.Platforms.Android.Binding.Views
{
    /// <summary>
    /// The row layout is the MvxItemTemplate attribute ("@layout/name"); ItemsSource can be bound
    /// with MvxBind. The children are remade on the UI thread whenever the items change.
    /// </summary>
    public class MvxLinearLayout : LinearLayout
    {
        MvxAdapterWithChangedEvent adapter;

        public MvxLinearLayout(Context context, IAttributeSet attrs, MvxAdapterWithChangedEvent adapter) : base(context, attrs)
        {
            adapter.ItemTemplateId = attrs.GetAttributeResourceValue(null, "MvxItemTemplate", 0);
            Adapter = adapter;
        }

        public MvxAdapterWithChangedEvent Adapter
        {
            get => adapter;
            set
            {
                if (adapter != null)
                    adapter.DataSetChanged -= OnDataSetChanged;
                adapter = value;
                adapter.DataSetChanged += OnDataSetChanged;
                Refill();
            }
        }

        public IEnumerable ItemsSource
        {
            get => adapter.ItemsSource;
            set => adapter.ItemsSource = value;
        }

        void OnDataSetChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (MvxAndroidMainThreadDispatcher.IsUiThread)
                Refill();
            else
                new Handler(Looper.MainLooper).Post(Refill);
        }

        void Refill()
        {
            RemoveAllViews();
            for (var i = 0; i < adapter.Count; i++)
                AddView(adapter.GetView(i, null, this));
        }
    }
}
