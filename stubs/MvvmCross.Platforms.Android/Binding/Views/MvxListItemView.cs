// Replacement of MvvmCross MvxListItemView: one row of an MvxAdapter, bound to its item.
using Android.Content;
using Android.Widget;
using MvvmCross.Base;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace MvvmCross.Platforms.Android.Binding.Views
{
    internal sealed class MvxListItemView : FrameLayout, IMvxDataConsumer, IMvxAndroidBindingContextOwner
    {
        public MvxListItemView(Context context, int templateId) : base(context)
        {
            BindingContext = new MvxAndroidBindingContext(() => context);
            if (templateId != 0)
                this.BindingInflate(templateId, this);
        }

        public MvxAndroidBindingContext BindingContext { get; }

        public object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }
    }
}
