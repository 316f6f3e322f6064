// Stand-in for the layouts, list views and adapters of Android.Widget (Mono.Android): list rows are built through the adapter.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Database;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1,
    }

    public enum LayoutRules
    {
        CenterInParent = 13,
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }

        /// <summary>Reads android:orientation.</summary>
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (attrs is XmlAttributeSet a && a.Android("orientation") == "vertical")
                Orientation = Orientation.Vertical;
        }

        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }

        public Orientation Orientation { get; set; }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }

            public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }

            public GravityFlags Gravity { get; set; }

            public float Weight { get; set; }
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }

        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }

        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs) { }

        protected RelativeLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public new class LayoutParams : MarginLayoutParams
        {
            readonly List<LayoutRules> rules = new List<LayoutRules>();

            public LayoutParams(int width, int height) : base(width, height) { }

            /// <summary>
            /// Rules are kept, but nothing places children by them, unlike Android's
            /// RelativeLayout.
            /// </summary>
            public void AddRule(LayoutRules verb) => rules.Add(verb);
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }

        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }

        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context) { }

        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        /// <summary>Raises ItemClick; false when nobody listens.</summary>
        public bool PerformItemClick(View view, int position, long id)
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs(this, view, position, id));
            return ItemClick != null;
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; }

            public View View { get; }

            public int Position { get; }

            public long Id { get; }
        }
    }

    /// <summary>All its rows are views made by the adapter's GetView, remade when the data set changes.</summary>
    public class ListView : AdapterView
    {
        readonly Observer observer;
        IListAdapter adapter;

        public ListView(Context context) : this(context, null) { }

        public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { observer = new Observer(this); }

        public IListAdapter Adapter
        {
            get => adapter;
            set
            {
                adapter?.UnregisterDataSetObserver(observer);
                adapter = value;
                adapter?.RegisterDataSetObserver(observer);
                Fill();
            }
        }

        void Fill()
        {
            RemoveAllViews();
            // convertView is always null, so every row is built anew. Android's ListView builds
            // only the rows on screen and hands back old rows for reuse.
            for (var i = 0; adapter != null && i < adapter.Count; i++)
                AddView(adapter.GetView(i, null, this));
        }

        sealed class Observer : DataSetObserver
        {
            readonly ListView list;

            public Observer(ListView list) { this.list = list; }

            public override void OnChanged() => list.Fill();
        }
    }

    public interface IListAdapter : IJavaObject
    {
        int Count { get; }

        View GetView(int position, View convertView, ViewGroup parent);

        void RegisterDataSetObserver(DataSetObserver observer);

        void UnregisterDataSetObserver(DataSetObserver observer);
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
    {
        readonly List<DataSetObserver> observers = new List<DataSetObserver>();

        public abstract int Count { get; }

        public abstract Java.Lang.Object GetItem(int position);

        public abstract long GetItemId(int position);

        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public void NotifyDataSetChanged()
        {
            foreach (var o in observers.ToArray())
                o.OnChanged();
        }

        /// <summary>
        /// A duplicate is added again and gets OnChanged once per registration. Android's
        /// DataSetObservable throws IllegalStateException for an observer that is already
        /// registered.
        /// </summary>
        public void RegisterDataSetObserver(DataSetObserver observer) => observers.Add(observer);

        /// <summary>
        /// Removing an observer that isn't registered does nothing here. Android throws
        /// IllegalStateException.
        /// </summary>
        public void UnregisterDataSetObserver(DataSetObserver observer) => observers.Remove(observer);
    }

    public class ArrayAdapter<T> : BaseAdapter
    {
        readonly int resource;
        readonly IList<T> objects;

        public ArrayAdapter(Context context, int resource, IList<T> objects)
        {
            Context = context;
            this.resource = resource;
            this.objects = objects;
        }

        public Context Context { get; }

        public override int Count => objects.Count;

        public T this[int position] => objects[position];

        public override Java.Lang.Object GetItem(int position) => objects[position] as Java.Lang.Object ?? new Java.Lang.String(objects[position]);

        public override long GetItemId(int position) => position;

        /// <summary>The resource's view, its text the item's ToString.</summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView ?? LayoutInflater.From(Context).Inflate(resource, parent, false);
            // A view that isn't a TextView is returned unchanged here. Android's ArrayAdapter
            // throws IllegalStateException in that case.
            if (view is TextView text)
                text.Text = objects[position]?.ToString();
            return view;
        }
    }
}

namespace Android.Database
{
    public abstract class DataSetObserver : Java.Lang.Object
    {
        public virtual void OnChanged() { }
    }
}
