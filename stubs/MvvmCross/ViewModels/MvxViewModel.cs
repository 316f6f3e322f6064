// Replacement of MvvmCross MvxViewModel.
using System.Threading.Tasks;

namespace MvvmCross.ViewModels
{
    /// <summary>
    /// Loading order: constructor, public Init(...) methods, Prepare(), Prepare(parameter),
    /// Initialize(); the views then call the View* methods.
    /// </summary>
    public abstract class MvxViewModel : MvxNotifyPropertyChanged, IMvxViewModel
    {
        public Task InitializeTask { get; internal set; }

        public virtual void Prepare()
        {
        }

        public virtual Task Initialize()
        {
            return Task.CompletedTask;
        }

        public virtual void ViewAppearing()
        {
        }

        public virtual void ViewAppeared()
        {
        }

        public virtual void ViewDisappearing()
        {
        }

        public virtual void ViewDisappeared()
        {
        }

        public virtual void ViewDestroy(bool viewFinishing = true)
        {
        }
    }
}
