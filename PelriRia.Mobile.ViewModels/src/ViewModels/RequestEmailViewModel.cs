/*
 * View model with no members of its own; it only hands the navigation service to BaseViewModel.
 */
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace PelriRia.Mobile.ViewModels.ViewModels
{
    public class RequestEmailViewModel : BaseViewModel
    {
        public RequestEmailViewModel(IMvxNavigationService navigationService) : base(navigationService)
        {
        }
    }
}
