// Replacement of MvvmCross's view dispatcher.
using System.Threading.Tasks;
using MvvmCross.Base;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace MvvmCross.Views
{
    public class MvxViewDispatcher : IMvxViewDispatcher
    {
        public async Task<bool> ShowViewModel(MvxViewModelRequest request)
        {
            var instanceRequest = request as MvxViewModelInstanceRequest
                ?? new MvxViewModelInstanceRequest(MvxViewModelLoader.Load(request), request);
            return await MvxMainThreadAsyncDispatcher.Run(() =>
            {
                Mvx.IoCProvider.Resolve<IMvxViewPresenter>().Show(instanceRequest);
                return true;
            });
        }
    }
}
