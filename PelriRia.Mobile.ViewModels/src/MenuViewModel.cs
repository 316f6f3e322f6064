/*
 * Backs the side menu: the constructor builds one command per entry, and most of them simply
 * navigate to a screen. Search passes the typed text to the explorer as parameters. Logout is the
 * only asynchronous command. It raises a HomeBusy message and the busy flag while the API logout
 * call runs, and it reports but swallows any API error. It then publishes a log-off event, clears
 * the local account and shows the authentication screen.
 */
using MvvmCross.Commands;
using MvvmCross.Navigation;
using Xamarin.Essentials;
using Xamarin.Forms;
using PelriRia.Mobile.ViewModels.Parameters;
using PelriRia.MobileApp.Business.Accounts;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Models;
using PelriRia.MobileApp.Business.Reporting;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.Catalog;
using System;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.MobileApp.Business.Tracking.Events;
using System.Threading.Tasks;

namespace PelriRia.Mobile.ViewModels
{
    public class MenuViewModel : BaseViewModel
    {
        private readonly IAccountProvider accountProvider;
        private readonly IMessageSender messageSender;
        private IUserAPIInitializerService _userAPIInitializerService;

        public MenuViewModel(IMvxNavigationService navigationService, IUserAPIInitializerService userAPIInitializerService, IAccountProvider accountProvider, IMessageSender messageSender) : base(navigationService)
        {
            _userAPIInitializerService = userAPIInitializerService;
            this.accountProvider = accountProvider;
            this.messageSender = messageSender;

            // The commands are created once here, and bindings read them through properties whose
            // setters are private.
            SearchCommand = new MvxCommand<string>(SearchExecuted);
            ShowHomeCommand = new MvxCommand(ShowHomeExecuted);
            ShowExplorerCommand = new MvxCommand(ShowExplorerExecuted);
            ShowLastReadingCommand = new MvxCommand(ShowLastReadingExecuted);
            ShowOfflineCommand = new MvxCommand(ShowOfflineExecuted);
            ShowFavoritesCommand = new MvxCommand(ShowFavoritesExecuted);
            ShowHelpCommand = new MvxCommand(ShowHelpExecuted);
            LogoutCommand = new MvxAsyncCommand(LogoutExecuted);
        }

        public IMvxCommand ShowHomeCommand { get; private set; }
        public IMvxCommand ShowExplorerCommand { get; private set; }
        public IMvxCommand ShowLastReadingCommand { get; private set; }
        public IMvxCommand ShowOfflineCommand { get; private set; }
        public IMvxCommand ShowFavoritesCommand { get; private set; }
        public IMvxCommand ShowHelpCommand { get; private set; }
        public IMvxCommand LogoutCommand { get; private set; }
        public IMvxCommand SearchCommand { get; private set; }

        private void SearchExecuted(string searchText)
        {
            // Only the search text is set; the other two explorer parameters are passed as null.
            var parameters = new ExplorerViewModelParameters(searchText, null, null);
            _navigationService.Navigate<ExplorerViewModelParameters>(typeof(ExplorerViewModel), parameters);
        }

        private void ShowHomeExecuted()
        {
            _navigationService.Navigate<HomeViewModel>();
        }

        private void ShowExplorerExecuted()
        {
            _navigationService.Navigate<ExplorerViewModel>();
        }

        private void ShowLastReadingExecuted()
        {
            _navigationService.Navigate<LastReadingViewModel>();
        }

        private void ShowOfflineExecuted()
        {
            _navigationService.Navigate<OfflineViewModel>();
        }

        private void ShowFavoritesExecuted()
        {
            _navigationService.Navigate<FavoriteViewModel>();
        }

        private void ShowHelpExecuted()
        {
            _navigationService.Navigate<HelpViewModel>();
        }

        private async Task LogoutExecuted()
        {
            try
            {
                // HomeBusy goes to any MessagingCenter subscriber; it is set before the API call
                // and cleared in finally, so the busy state is reset even when the call throws.
                MessagingCenter.Instance.Send<object, bool>(this, "HomeBusy", true);
                NewIsBusy = true;

                await _userAPIInitializerService.CallLogoutOnApi(accountProvider.CurrentAccount.Token);
            }
            catch (Exception e)
            {
                // An API failure is reported and swallowed, so the local logout below runs whether
                // or not the server call succeeded.
                e.Report();
            }
            finally
            {
                NewIsBusy = false;
                MessagingCenter.Instance.Send<object, bool>(this, "HomeBusy", false);
            }

            // This runs after the busy state is cleared, and in the order event, local logout,
            // then navigation.
            messageSender.Publish(new HasClickedOnLogOff());

            //logout profile user
            accountProvider.LogOut();

            // On re-direge vers auth view
            await _navigationService.Navigate<AuthenticationViewModel>();
        }
    }
}
