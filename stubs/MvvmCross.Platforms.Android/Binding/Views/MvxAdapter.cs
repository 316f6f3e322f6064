// Replacement of MvvmCross MvxAdapter: rows made from an item template, each bound to its item.
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace MvvmCross.Platforms.Android.Binding.Views
{
    public class MvxAdapter : BaseAdapter
    {
        readonly Context context;
        IEnumerable itemsSource;

        public MvxAdapter(Context context)
        {
            this.context = context;
        }

        /// <summary>The layout of a row; its MvxBind attributes bind to the row's item.</summary>
        public int ItemTemplateId { get; set; }

        /// <summary>Rows are remade when it is set and when it raises CollectionChanged.</summary>
        public IEnumerable ItemsSource
        {
            get => itemsSource;
            set
            {
                if (itemsSource is INotifyCollectionChanged old)
                    old.CollectionChanged -= OnCollectionChanged;
                itemsSource = value;
                if (itemsSource is INotifyCollectionChanged changing)
                    changing.CollectionChanged += OnCollectionChanged;
                OnItemsChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        public override int Count => itemsSource?.Cast<object>().Count() ?? 0;

        /// <summary>Items are plain .NET objects, not Java ones.</summary>
        public override Java.Lang.Object GetItem(int position) => null;

        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent, ItemTemplateId);

        /// <summary>A row view (an IMvxDataConsumer whose DataContext is the item) made from the template.</summary>
        protected virtual View GetView(int position, View convertView, ViewGroup parent, int templateId)
        {
            return new MvxListItemView(context, templateId) { DataContext = itemsSource.Cast<object>().ElementAt(position) };
        }

        protected virtual void OnItemsChanged(NotifyCollectionChangedEventArgs e) => NotifyDataSetChanged();

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => OnItemsChanged(e);
    }
}
