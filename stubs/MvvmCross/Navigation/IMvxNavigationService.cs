// Replacement of MvvmCross IMvxNavigationService.
using System;
using System.Threading.Tasks;
using MvvmCross.ViewModels;

namespace MvvmCross.Navigation
{
    /// <summary>
    /// A navigation loads the view model (see MvxViewModel) and hands it to the view presenter;
    /// the task completes once the presenter has been given it.
    /// </summary>
    public interface IMvxNavigationService
    {
        Task Navigate<TViewModel>() where TViewModel : IMvxViewModel;

        Task Navigate<TParameter>(Type viewModelType, TParameter param);

        Task Navigate<TViewModel, TParameter>(TParameter param) where TViewModel : IMvxViewModel<TParameter>;

        /// <summary>Asks the presenter to close the view of this view model.</summary>
        Task<bool> Close(IMvxViewModel viewModel);
    }
}
