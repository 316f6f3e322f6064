// Replacement of MvvmCross MvxViewModel<TParameter>.
namespace MvvmCross.ViewModels
{
    public abstract class MvxViewModel<TParameter> : MvxViewModel, IMvxViewModel<TParameter>
    {
        public abstract void Prepare(TParameter parameter);
    }
}
