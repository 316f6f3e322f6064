// Replacement of MvvmCross IMvxAndroidBindingContextOwner: a view (activity, fragment, list row) that binds layouts.
namespace MvvmCross.Platforms.Android.Binding.BindingContext
{
    public interface IMvxAndroidBindingContextOwner
    {
        MvxAndroidBindingContext BindingContext { get; }
    }
}
