/*
 * Backs the entry screen shown before sign-in. It offers two commands, one to sign in and one to
 * sign up. Each time the screen is prepared, it first resets four list presenters taken from the
 * IoC container. On Android, sign-up is gated by the country configuration: if registration is not
 * allowed, a dialog is shown instead of navigating. The injected services are kept in fields, and
 * the account provider, account service and message sender are also exposed through read-only
 * properties.
 */
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Logging;
using MvvmCross.Navigation;
using PelriRia.MobileApp;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.MobileApp.FavoritesPage.ViewModel;
using PelriRia.MobileApp.HomePage.ViewModel;
using PelriRia.MobileApp.LastReadings.ViewModel;
using PelriRia.MobileApp.OfflinesPage.ViewModel;
using PelriRia.MobileApp.Services;

namespace PelriRia.Mobile.ViewModels
{
    public class AuthenticationViewModel : BaseNavigationViewModel
    {
        IAccountProvider accountProvider;
        IAccountService accountService;
        IMessageSender messengerSender;

        IDialogService dialogueService;
        IOsDetector osDetector;
        ICountryConfigService countryConfigService;
        /// <summary>
        /// Keeps the navigation service that was also passed to the base constructor. The commands
        /// in this class navigate through the inherited navigationService member, not through this
        /// field.
        /// </summary>
        IMvxNavigationService _mvxNavigationService;

        public AuthenticationViewModel(IMvxNavigationService navigationService,
            IAccountProvider accountProvider,
            IAccountService accountService,
            IMessageSender messageSender,
            IOsDetector osDetector,
            IDialogService dialogueService,
            ICountryConfigService countryConfigService,
            IMvxLogProvider mvxLogProvider) : base(mvxLogProvider, navigationService)
        {
            this.accountProvider = accountProvider;
            this.accountService = accountService;
            this.messengerSender = messageSender;

            this.dialogueService = dialogueService;
            this.osDetector = osDetector;
            this._mvxNavigationService = navigationService;
            this.countryConfigService = countryConfigService;

            // Both commands are created once here and never replaced, because their setters are
            // private.
            NavigateToSignInCommand = new MvxCommand(ExecuteNavigateToSignIn);
            NavigateToSignUpCommand = new MvxCommand(ExecuteNavigateToSignUp);
        }

        public IAccountProvider AccountProvider
        {
            get { return accountProvider; }
        }

        public IAccountService AccountService
        {
            get { return accountService; }
        }

        public IMessageSender MessageSender
        {
            get { return messengerSender; }
        }

        public MvxCommand NavigateToSignInCommand { get; private set; }
        public MvxCommand NavigateToSignUpCommand { get; private set; }


        /// <summary>
        /// Prepare runs before the view is shown, so the presenters are cleared every time this
        /// screen is prepared, not just the first time.
        /// </summary>
        public override void Prepare()
        {
            base.Prepare();
            ClearPresenter();
        }

        void ClearPresenter()
        {
            // The presenters are resolved from the container at call time rather than injected.
            // Each of the four types must be registered, or Resolve throws before any Clear call
            // runs.
            IHomePresenter home = Mvx.IoCProvider.Resolve<IHomePresenter>();
            ILastReadingsPresenter last = Mvx.IoCProvider.Resolve<ILastReadingsPresenter>();
            IFavoriteListPresenter fav = Mvx.IoCProvider.Resolve<IFavoriteListPresenter>();
            IOfflineListPresenter online = Mvx.IoCProvider.Resolve<IOfflineListPresenter>();
            home.Clear();
            last.Clear();
            fav.Clear();
            online.Clear();
        }

        void ExecuteNavigateToSignIn()
        {
            this.navigationService.Navigate<SignInViewModel>();
        }

        /// <summary>
        /// Only Android consults the country configuration. On any other platform this goes
        /// straight to SignUpViewModel.
        /// </summary>
        void ExecuteNavigateToSignUp()
        {
            if (this.osDetector.IsAndroid)
            {
                var countryConfig = countryConfigService.CountryConfig;
                // A null configuration counts as allowed. Navigation is blocked only when a
                // configuration exists and its RegisterAllowed is false; in that case the dialog
                // gets that configuration's RegisterPopup.
                if (countryConfig != null && !countryConfig.RegisterAllowed)
                {
                    dialogueService.ShowCustomUnsubscribedDialogForAndroid(countryConfig.RegisterPopup);
                }
                else
                    this.navigationService.Navigate<SignUpViewModel>();
            }
            else
                this.navigationService.Navigate<SignUpViewModel>();
        }
    }
}
