// Replacement of MvvmCross IMvxViewDispatcher: shows a view model request on the main thread.
using System.Threading.Tasks;
using MvvmCross.ViewModels;

namespace MvvmCross.Views
{
    public interface IMvxViewDispatcher
    {
        /// <summary>
        /// A request without a view model instance gets its view model loaded first (Init from its
        /// bundle, Prepare, Initialize); then the view presenter shows it on the main thread.
        /// </summary>
        Task<bool> ShowViewModel(MvxViewModelRequest request);
    }
}
