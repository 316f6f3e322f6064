// Replacement of MvvmCross MvxBindingContextOwnerExtensions: inflating a layout with its bindings.
using Android.Views;

namespace MvvmCross.Platforms.Android.Binding.BindingContext
{
    public static class MvxBindingContextOwnerExtensions
    {
        /// <summary>
        /// Inflates the layout (attached to viewGroup when one is given) and binds every view that
        /// has an MvxBind attribute to the owner's DataContext.
        /// </summary>
        public static View BindingInflate(this IMvxAndroidBindingContextOwner owner, int resourceId, ViewGroup viewGroup)
        {
            return owner.BindingContext.BindingInflate(resourceId, viewGroup);
        }
    }
}
