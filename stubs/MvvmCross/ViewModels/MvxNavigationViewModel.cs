// Replacement of MvvmCross MvxNavigationViewModel: a view model built with the log provider and navigation.
using MvvmCross.Logging;
using MvvmCross.Navigation;

namespace MvvmCross.ViewModels
{
    public abstract class MvxNavigationViewModel : MvxViewModel
    {
        protected MvxNavigationViewModel(IMvxLogProvider logProvider, IMvxNavigationService navigationService)
        {
            LogProvider = logProvider;
            NavigationService = navigationService;
        }

        protected IMvxLogProvider LogProvider { get; }

        protected IMvxNavigationService NavigationService { get; }
    }
}
