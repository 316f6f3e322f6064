// Replacement of MvvmCross IMvxViewModel: the view model lifecycle that navigation and views call.
using System.Threading.Tasks;

namespace MvvmCross.ViewModels
{
    public interface IMvxViewModel
    {
        void Prepare();

        Task Initialize();

        /// <summary>The Initialize() started when the view model was loaded.</summary>
        Task InitializeTask { get; }

        void ViewAppearing();

        void ViewAppeared();

        void ViewDisappearing();

        void ViewDisappeared();

        void ViewDestroy(bool viewFinishing = true);
    }
}
