/*
 * Drives the home screen. The constructor builds the commands the view binds to. Initialize
 * handles saved notification state, asks for local home products when the presenter is empty, and
 * tags analytics and crash reporting with the current account. It then sends the device's push
 * token, country and language to the user API, at most once per minute. Notification flags live in
 * SecureStorage. On Android they are checked in Initialize, each time the view appears, and before
 * product or editorial navigation. On iOS only the email flag is checked, and only when the view
 * appears.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Essentials;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using PelriRia.MobileApp.Catalog;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.MobileApp.Business.Models;
using PelriRia.MobileApp.Infrastructure;
using PelriRia.MobileApp.Services;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.Business.Reporting;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.HomePage.ViewModel;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Cms;
using PelriRia.MobileApp.Business.Cms.Services;
using PelriRia.MobileApp.Business.Helpers;
using PelriRia.MobileApp.Infrastructure.LocalBookStorage;
using PelriRia.MobileApp.OfflinesPage.ViewModel;
using PelriRia.Mobile.ViewModels.Helpers;
using PelriRia.Mobile.ViewModels.Models;
using PelriRia.Mobile.ViewModels.Parameters;
using PelriRia.Mobile.ViewModels.PlatformSpecificServices;
using PelriRia.Mobile.ViewModels.Resources;
using PelriRia.MobileApp.HomePage.Bus;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Crashes;
using PelriRia.MobileApp.Business.LicenseManagement;
using PelriRia.MobileApp.Business.LicenseManagement.Services;
using PelriRia.MobileApp.Business.Analytics;

namespace PelriRia.Mobile.ViewModels
{
    public class HomeViewModel : BaseViewModel
    {
        #region Statics

        /// <summary>
        /// Throttle window, in minutes, for re-sending device init data to the user API. With 1, an
        /// Initialize 30 seconds after the last successful send skips the call, and one 90 seconds
        /// after sends again.
        /// </summary>
        private const int Minutes_Before_Updates = 1;

        #endregion Statics

        #region Properties

        /// <summary>
        /// Exposed for binding; the HomeBusy subscription in Initialize writes IsInitialized
        /// through this presenter.
        /// </summary>
        public IHomePresenter HomePresenter => homePresenter;

        public IAccountProvider AccountProvider => accountProvider;

        public IMvxCommand NoConnectionRefreshCommand { get; private set; }

        public IMvxCommand ShowLastReadingCommand { get; private set; }

        public IMvxCommand ShowOfflineCommand { get; private set; }

        public IMvxCommand NavigateToProductDetailCommand { get; private set; }

        public IMvxCommand NavigateToEditorialDetailCommand { get; private set; }
   
        #endregion Properties

        #region Fields

        private readonly IHomePresenter homePresenter;
        private readonly IAccountProvider accountProvider;
        private readonly IMessageSender messageSender;
        private readonly ILicenseManagementService licenseManagementService;
        private readonly IPelririaHardware hardware;
        private readonly IDevice device;
        private readonly BookFilesCleaner bookFilesCleaner;
        private readonly IDialogService dialogService;
        private readonly IAnalyticService analyticService;
        /// <summary>
        /// Not readonly, unlike the other services, though it is only assigned in the constructor;
        /// Initialize uses it to send the device init data.
        /// </summary>
        private IUserAPIInitializerService _userAPIInitializerService;
        #endregion

        #region Constructor

        /// <summary>
        /// The product command takes a (shelf, int) tuple and the editorial command takes a URL
        /// string, so the view must pass parameters of exactly those types.
        /// </summary>
        public HomeViewModel(
            IMvxNavigationService navigationService,
            IHomePresenter homePresenter,
            IAccountProvider accountProvider,
            IMessageSender messageSender,
            ILicenseManagementService licenseManagementService,
            IPelririaHardware hardware,
            IDevice device,
            BookFilesCleaner bookFilesCleaner,
            IAppRatingService appRatingService,
            IDialogService dialogService,
            IUserAPIInitializerService userAPIInitializerService,
            IAnalyticService analyticService)
            : base(navigationService)
        {
            _userAPIInitializerService = userAPIInitializerService;
            this.homePresenter = homePresenter;
            this.accountProvider = accountProvider;
            this.messageSender = messageSender;
            this.licenseManagementService = licenseManagementService;
            this.hardware = hardware;
            this.device = device;
            this.bookFilesCleaner = bookFilesCleaner;
            this.dialogService = dialogService;
            this.analyticService = analyticService;

            ShowLastReadingCommand = new MvxCommand(ShowLastReadingExecuted);
            ShowOfflineCommand = new MvxCommand(ShowOfflineExecuted);
            NavigateToProductDetailCommand = new MvxAsyncCommand<Tuple<ShelfPushContentModel, int>>(this.ExecuteNavigateToProductDetailCommand);
            NavigateToEditorialDetailCommand = new MvxAsyncCommand<String>(this.ExecuteNavigateToEditorialDetailCommand);
            NoConnectionRefreshCommand = new MvxCommand(ExecuteNoConnectionRefreshCommand);
        }

        #endregion Constructor

        #region Overrides

        public override void ViewDisappearing()
        {

            MessagingCenter.Instance.Unsubscribe<HomeViewModel, bool>(this, "HomeBusy");
            base.ViewDisappearing();
        }

        /// <summary>
        /// The steps run in this order: pending notification scenarios first, then the busy
        /// subscription and the local product load, then account tagging, and last the token
        /// upload. Exceptions inside the upload's try block are reported and swallowed, so
        /// Initialize still completes.
        /// </summary>
        public override async Task Initialize()
        {
            await CheckPendingScenarios();
            MessagingCenter.Instance.Unsubscribe<HomeViewModel, bool>(this, "HomeBusy");
            // Any sender posting a bool under HomeBusy sets HomePresenter.IsInitialized to that
            // value.
            MessagingCenter.Instance.Subscribe<object, bool>(this, "HomeBusy", (sender, value) =>
            {
                HomePresenter.IsInitialized = value;
            });

            // Local products are requested only when the presenter holds none, so re-initializing
            // with items already shown does not reload them.
            if (HomePresenter.HomeItems.Count == 0)
                messageSender.Send(new LoadLocalHomeProducts
                {
                    MustHaveImagePushs = false
                });

            // Without a current account, no analytics or App Center user is set, and LastUserId in
            // SecureStorage keeps whatever value it had before.
            if (accountProvider.CurrentAccount != null)
            {

                analyticService.SetUserId(accountProvider.CurrentAccount.Id.ToString());
                // App Center gets the account id and email joined by an underscore, while
                // analytics above gets only the bare id.
                Microsoft.AppCenter.AppCenter.SetUserId($"{AccountProvider.CurrentAccount.Id}_{AccountProvider.CurrentAccount.Email}");
                await SecureStorage.SetAsync("LastUserId", accountProvider.CurrentAccount.Id.ToString());
            }

            var firebaseToken = await SecureStorage.GetAsync("FCM_Token");
            // The upload needs both a stored push token and a connection. Otherwise nothing is
            // sent, and the last-update timestamp stays as it was.
            if (!string.IsNullOrWhiteSpace(firebaseToken) && IsInternetAvailable)
            {

                try
                {
                    var language = DependencyService.Get<IUserInfoService>(DependencyFetchTarget.GlobalInstance).GetDeviceLanguageCode();
                    var (countryCode, countryName) = await DependencyService.Get<IUserInfoService>(DependencyFetchTarget.GlobalInstance).GetCountry();
                    var lastUpdate = await SecureStorage.GetAsync("FCM_Token_Last_Update");
                    // Convert.ToDateTime returns DateTime.MinValue for a null string. On the first
                    // run, before any timestamp is stored, the elapsed time is therefore huge and
                    // the send happens. An unparseable stored value throws FormatException, which
                    // the catch below reports.
                    var lastUpdateDate = Convert.ToDateTime(lastUpdate);
                    if ((DateTime.Now - lastUpdateDate) >= TimeSpan.FromMinutes(Minutes_Before_Updates))
                    {
                        await _userAPIInitializerService.SendInitData(countryCode, firebaseToken, language, accountProvider.CurrentAccount.Token);
                        analyticService.SendEvent("SendingInitializationUserInfoToAPI", "Firebase token, Country Code, Language", accountProvider.CurrentAccount.UserName, 1);
                        // The timestamp is written only after SendInitData and the event complete,
                        // so a send that throws leaves the old value and the next Initialize tries
                        // again.
                        await SecureStorage.SetAsync("FCM_Token_Last_Update", DateTime.Now.ToString());
                    }
                }
                catch (Exception e)
                {
                    ErrorReportingUtility.Report(e);
                    // The failure event also reads CurrentAccount.UserName. If the catch was
                    // reached because there is no account, the user name is sent as null.
                    analyticService.SendEvent("FailedSendingInitializationUserInfoToAPI", "Firebase token, Country Code, Language", accountProvider.CurrentAccount?.UserName, 1);
                }
            }
        }

        /// <summary>
        /// Android only: handles a pending email-request notification, then a pending product
        /// notification. Any exception is formatted with its message and stack trace and reported
        /// rather than rethrown, so the caller carries on.
        /// </summary>
        private async Task CheckPendingScenarios()
        {

            if (Device.RuntimePlatform == Device.Android)
            {
                try
                {
                    await CheckPendingEmailRequestScenario();
                    await CheckPendingProductNotifScenario();
                }
                catch (Exception e)
                {
                    var msg = $"Error while checking notification scenarios. Msg: {e.Message}\nStacktrace: {e.StackTrace}";
                    ErrorReportingUtility.Report(msg, typeof(HomeViewModel).Name, nameof(CheckPendingScenarios));
                }
            }
        }

        /// <summary>
        /// Both checks are started without awaiting, so base.ViewAppeared runs at once. On iOS only
        /// the email check does work here, because CheckPendingScenarios does nothing off Android.
        /// </summary>
        public override void ViewAppeared()
        {
            if (Device.RuntimePlatform == Device.iOS)
                CheckPendingEmailRequestScenario();

            CheckPendingScenarios();

            base.ViewAppeared();
        }

        /// <summary>
        /// The flag is stored as a string. Convert.ToBoolean accepts True or False in any letter
        /// case and throws FormatException otherwise, which CheckPendingScenarios catches. A
        /// missing or empty value means nothing is pending.
        /// </summary>
        private async Task CheckPendingEmailRequestScenario()
        {
            var hasPendingEmailNotifVal = await SecureStorage.GetAsync("PendingEmailNotif");
            if (!string.IsNullOrEmpty(hasPendingEmailNotifVal))
            {
                var hasPendingEmailNotif = Convert.ToBoolean(hasPendingEmailNotifVal);
                if (hasPendingEmailNotif)
                    await NotificationsHandler.HandleRequestEmailNotification().ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Opens the product page from a JSON model saved under PendingProductNotifModel. This
        /// happens only when the PendingProductNotif flag parses to true and the model string is
        /// non-empty. ProductId goes through Convert.ToInt32 before being handed to the handler.
        /// </summary>
        private async Task CheckPendingProductNotifScenario()
        {
            var hasPendingEmailNotifVal = await SecureStorage.GetAsync("PendingProductNotif");
            if (!string.IsNullOrEmpty(hasPendingEmailNotifVal))
            {
                var hasPendingProdNotif = Convert.ToBoolean(hasPendingEmailNotifVal);
                if (hasPendingProdNotif)
                {
                    var prodNotifStr = await SecureStorage.GetAsync("PendingProductNotifModel");
                    if (!string.IsNullOrEmpty(prodNotifStr))
                    {
                        var prodNotif = Newtonsoft.Json.JsonConvert.DeserializeObject<PendingOpenProductNotificationModel>(prodNotifStr);
                        await NotificationsHandler.HandleOpenProductPageNotification(Convert.ToInt32(prodNotif.ProductId)).ConfigureAwait(false);
                    }
                }
            }
        }

        public override void Prepare()
        {

            base.Prepare();
        }

        #endregion

        #region Tap Events

        private void ShowLastReadingExecuted()
        {
            _navigationService.Navigate<LastReadingViewModel>();
        }

        private void ShowOfflineExecuted()
        {
            _navigationService.Navigate<OfflineViewModel>();
        }

        /// <summary>
        /// Item2 is passed to the ProductViewModelParameters constructor, the same argument
        /// LastReadingViewModel fills with a product Id. The shelf's Id is recorded as
        /// SelectedShelfId, and NavigateFromHome marks the source.
        /// </summary>
        private async Task ExecuteNavigateToProductDetailCommand(Tuple<ShelfPushContentModel, int> shelf)
        {
            if (Device.RuntimePlatform == Device.Android)
                await CheckPendingEmailRequestScenario();

            var param = new ProductViewModelParameters(shelf.Item2);

            param.NavigateFromHome = true;
            param.SelectedShelfId = shelf.Item1.Id;

            await _navigationService.Navigate<ProductViewModelParameters>(typeof(SingleProductViewModel), param);
        }

        private async Task ExecuteNavigateToEditorialDetailCommand(string url)
        {
            if (Device.RuntimePlatform == Device.Android)
                await CheckPendingEmailRequestScenario();

            // A null or empty url does nothing. A non-empty one that is not an absolute URI makes
            // the Uri constructor throw, since nothing here catches it.
            if (!String.IsNullOrEmpty(url))
            {
                Uri uri = new Uri(url);
                var host = uri.Host;
                // Hosts that contain "pelriria", or the configured site's host (the services' host when
                // Config points them elsewhere), open inside the app's explorer. Any other host
                // goes to the system browser.
                if (host.ToLower().Contains("pelriria") || host == new Uri(ExplorerViewModel.SelectionUrl).Host)
                {

                    var param = new ExplorerViewModelParameters(cmsUrl: url);
                    await _navigationService.Navigate<ExplorerViewModelParameters>(typeof(ExplorerViewModel), param);
                }
                else
                {
                    await Xamarin.Essentials.Browser.OpenAsync(new Uri(url));
                }
            }
        }

        /// <summary>
        /// Retry from the no-connection state asks for remote home products, whereas Initialize
        /// asks for local ones.
        /// </summary>
        private void ExecuteNoConnectionRefreshCommand()
        {
            messageSender.Send(new LoadRemoteHomeProducts());
        }

        #endregion Tap Events

    }
}
