// Replacement of MvvmCross IMvxViewPresenter: the platform's side of navigation.
using MvvmCross.ViewModels;

namespace MvvmCross.Presenters
{
    /// <summary>
    /// Implemented by the platform (MvxSetup registers it). Both are called on the main thread.
    /// </summary>
    public interface IMvxViewPresenter
    {
        /// <summary>Opens the view for request.ViewModelInstance (already loaded).</summary>
        void Show(MvxViewModelInstanceRequest request);

        /// <summary>Closes the view showing this view model; false when none does.</summary>
        bool Close(IMvxViewModel viewModel);
    }
}
