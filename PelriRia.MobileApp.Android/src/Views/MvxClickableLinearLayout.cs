/*
 * Linear layout whose bound items can be clicked. The adapter registers itself as click listener
 * on every item view it builds. On a click it passes that view's DataContext to its OnItemClick
 * delegate. The layout's constructor points that delegate at its own OnItemClick, which runs the
 * ItemClick command if the command allows it.
 */
using System.Windows.Input;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using MvvmCross.Base;
using MvvmCross.Platforms.Android.Binding.Views;

namespace PelriRia.MobileApp.Android.Views
{
    public class MvxClickableLinearLayoutAdapter : MvxAdapterWithChangedEvent, View.IOnClickListener
    {
        public ItemClickDelegate OnItemClick;

        public MvxClickableLinearLayoutAdapter(Context context) : base(context)
        {
        }

        public delegate void ItemClickDelegate(object item);

        public void OnClick(View view)
        {
            // Clicks on views that are not data consumers, or arriving before a delegate is set,
            // are ignored.
            var consumer = view as IMvxDataConsumer;
            if (consumer != null && OnItemClick != null) OnItemClick(consumer.DataContext);
        }

        protected override View GetView(int position, View convertView, ViewGroup parent, int templateId)
        {
            var view = base.GetView(position, convertView, parent, templateId);
            // Each recycled or new view gets the listener again, so every position is clickable.
            view.SetOnClickListener(this);
            return view;
        }
    }
    public class MvxClickableLinearLayout : MvxLinearLayout
    {
        public MvxClickableLinearLayout(Context context, IAttributeSet attrs) : this(context, attrs, new MvxClickableLinearLayoutAdapter(context))
        {
        }

        public MvxClickableLinearLayout(Context context, IAttributeSet attrs, MvxClickableLinearLayoutAdapter adapter) : base(context, attrs, adapter)
        {
            // The adapter is read back from the base and cast, so wiring is skipped if the base
            // holds an adapter of another type.
            var clickableLinearLayoutAdapter = Adapter as MvxClickableLinearLayoutAdapter;
            if (clickableLinearLayoutAdapter != null) clickableLinearLayoutAdapter.OnItemClick = OnItemClick;
        }

        public ICommand ItemClick { get; set; }

        public void OnItemClick(object item)
        {
            // Nothing happens when no command is bound or CanExecute returns false for the item.
            if (ItemClick != null && ItemClick.CanExecute(item)) ItemClick.Execute(item);
        }
    }
}
