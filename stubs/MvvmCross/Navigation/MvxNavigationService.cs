// Replacement of MvvmCross MvxNavigationService.
using System;
using System.Threading.Tasks;
using MvvmCross.Base;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Navigation
{
    /// <summary>
    /// Unlike MvvmCross, this raises no WillNavigate, DidNavigate, WillClose or DidClose events and
    /// takes no presentation bundle or cancellation token.
    /// </summary>
    public class MvxNavigationService : IMvxNavigationService
    {
        public Task Navigate<TViewModel>() where TViewModel : IMvxViewModel
        {
            return Show(new MvxViewModelRequest(typeof(TViewModel), null, null), null);
        }

        public Task Navigate<TParameter>(Type viewModelType, TParameter param)
        {
            return Show(new MvxViewModelRequest(viewModelType, null, null),
                viewModel => ((IMvxViewModel<TParameter>)viewModel).Prepare(param));
        }

        public Task Navigate<TViewModel, TParameter>(TParameter param) where TViewModel : IMvxViewModel<TParameter>
        {
            return Navigate(typeof(TViewModel), param);
        }

        public Task<bool> Close(IMvxViewModel viewModel)
        {
            return MvxMainThreadAsyncDispatcher.Run(() => Mvx.IoCProvider.Resolve<IMvxViewPresenter>().Close(viewModel));
        }

        private static async Task Show(MvxViewModelRequest request, Action<IMvxViewModel> prepareParameter)
        {
            var viewModel = MvxViewModelLoader.Load(request, prepareParameter);
            await Mvx.IoCProvider.Resolve<IMvxViewDispatcher>().ShowViewModel(new MvxViewModelInstanceRequest(viewModel, request));
        }
    }
}
