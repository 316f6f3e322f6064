// Replacement of MvvmCross MvxAppStart.
using System.Threading.Tasks;
using MvvmCross.Navigation;

namespace MvvmCross.ViewModels
{
    /// <summary>
    /// The constructor ignores both arguments, which MvvmCross keeps as protected fields.
    /// </summary>
    public abstract class MvxAppStart : IMvxAppStart
    {
        protected MvxAppStart(IMvxApplication application, IMvxNavigationService navigationService)
        {
        }

        public bool IsStarted { get; private set; }

        public Task Start(object hint = null)
        {
            IsStarted = true;
            return NavigateToFirstViewModel(hint);
        }

        protected abstract Task NavigateToFirstViewModel(object hint = null);
    }
}
