// Replacement of MvvmCross IMvxViewModel<TParameter>: a view model navigated to with a parameter.
namespace MvvmCross.ViewModels
{
    public interface IMvxViewModel<TParameter> : IMvxViewModel
    {
        void Prepare(TParameter parameter);
    }
}
