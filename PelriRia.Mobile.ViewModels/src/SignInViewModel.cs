/*
 * Backs the sign-in screen, with email and password, Apple sign-in on iOS 13 or later, and
 * Facebook login. The three sign-in commands share NotBusyObservable, so none of them can run
 * while IsBusy or NewIsBusy is set; each handler sets NewIsBusy and clears it in a finally block.
 * Facebook login is split in two: the command only sends a MessagingCenter message, and platform
 * code later calls one of the HandleFacebookLogin methods with the result. A successful sign-in
 * opens MainViewModel. Failures appear either as an alert dialog or, for email input and bad
 * credentials, as the bound ErrorMessage and IsOnError pair.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using MvvmCross.Navigation;
using MvvmCross.Logging;
using ReactiveUI;
using Splat;
using System;
using System.Net.Http;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using System.Linq;
using PelriRia.Mobile.ViewModels.PlatformSpecificServices;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Analytics;
using PelriRia.MobileApp.Business.Helpers;
using PelriRia.MobileApp.Business.Reporting;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.Business.Tracking.Events;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.MobileApp.Services;
using Xamarin.Essentials;

namespace PelriRia.Mobile.ViewModels
{
    public class SignInViewModel : BaseNavigationViewModel
    {
        private readonly IAccountProvider accountProvider;
        private readonly IAccountService accountService;
        private readonly INetworkStatusService networkStatusService;
        private readonly IMessageSender messengerSender;
        private readonly IDialogService dialogService;
        private readonly IAnalyticService analyticService;

        private string email;
        private string password;

        /// <summary>
        /// Passed to Facebook sign-in, and its being non-null also sets the flag argument there.
        /// </summary>
        public string PromoCode { get; set; }

        /// <summary>
        /// Like the other bound properties here, the setter raises PropertyChanged only when the
        /// value really changes.
        /// </summary>
        public string Email
        {
            get
            {
                return email;
            }

            set
            {
                if (email != value)
                {
                    email = value;
                    RaisePropertyChanged(nameof(Email));
                }
            }
        }

        public string Password
        {
            get
            {
                return password;
            }

            set
            {
                if (password != value)
                {
                    password = value;
                    RaisePropertyChanged(nameof(Password));
                }
            }
        }

        /// <summary>
        /// Always set together with ErrorMessage, by InitLoginByEmailError and
        /// SetLoginByEmailError, to drive the inline email sign-in error.
        /// </summary>
        private bool isOnError;

        public bool IsOnError
        {
            get
            {
                return isOnError;
            }

            set
            {
                if (isOnError != value)
                {
                    isOnError = value;
                    RaisePropertyChanged(nameof(IsOnError));
                }
            }
        }

        private string errorMessage;

        public string ErrorMessage
        {
            get
            {
                return errorMessage;
            }

            set
            {
                if (errorMessage != value)
                {
                    errorMessage = value;
                    RaisePropertyChanged(nameof(ErrorMessage));
                }
            }
        }

        public ICommand AppleSigninCommand { get; private set; }

        public ICommand FacebookSignInCommand { get; private set; }

        public ICommand SignInCommand { get; private set; }

        public MvxCommand NavigateToForgotPasswordCommand { get; private set; }

        public SignInViewModel(IMvxNavigationService navigationService, IAccountProvider accountProvider, IAccountService accountService, INetworkStatusService networkStatusService, IMessageSender messageSender, IDialogService dialogService, IAnalyticService analyticService, IMvxLogProvider logProvider)
            : base(logProvider, navigationService)
        {
            this.accountProvider = accountProvider;
            this.accountService = accountService;
            this.networkStatusService = networkStatusService;
            messengerSender = messageSender;
            this.dialogService = dialogService;
            this.analyticService = analyticService;

            // WhenAnyValue emits at once and again on every change of either flag; the result is
            // true only when both flags are false. For example, IsBusy false with NewIsBusy true
            // gives false and disables the commands.
            NotBusyObservable = this.WhenAnyValue(
                vm => vm.NewIsBusy,
                vm => vm.IsBusy,
                (newBusy, busy) => !(busy || newBusy));

            FacebookSignInCommand = ReactiveCommand.Create(ExecuteSigninFacebook, NotBusyObservable);
            AppleSigninCommand = ReactiveCommand.CreateFromTask(ExecuteAppleSigninCommand, NotBusyObservable);
            SignInCommand = ReactiveCommand.CreateFromTask(ExecuteSignInCommand, NotBusyObservable);
            // Not tied to NotBusyObservable, so it stays usable during a sign-in.
            NavigateToForgotPasswordCommand = new MvxCommand(ExecuteNavigateToForgotPassword);
        }

        private void ExecuteSigninFacebook()
        {
            // Sends only the message, with this view model as sender; the outcome comes back later
            // through HandleFacebookLoginSuccess, HandleFacebookLoginError or
            // HandleFacebookLoginCancel.
            Xamarin.Forms.MessagingCenter.Instance.Send(this, "LaunchFacebookLogin");
        }

        private async Task ExecuteAppleSigninCommand()
        {
            try
            {
                NewIsBusy = true;
              
                // On any other platform, or on iOS before 13, the method only toggles NewIsBusy
                // and shows nothing.
                if (DeviceInfo.Platform == DevicePlatform.iOS && DeviceInfo.Version.Major >= 13)
                {
                    var result = await AppleSignInAuthenticator.AuthenticateAsync(new AppleSignInAuthenticator.Options
                    {
                        IncludeEmailScope = true,
                        IncludeFullNameScope = true
                    });

                    // The language and country come from the platform's IUserInfoService through
                    // DependencyService; the country code is upper-cased before it is sent.
                    var language = DependencyService.Get<IUserInfoService>().GetDeviceLanguageCode();
                    var (countryCode, _) = await DependencyService.Get<IUserInfoService>().GetCountry();

                    // The name, email and user_id entries are read with the indexer, so a missing
                    // key throws and ends up in the catch below.
                    await accountService.AuthenticateWithAppleSignin(
                        Config.AppleAuthUrl,
                        countryCode.ToUpper(),
                        result.IdToken,
                        language,
                        result.Properties["name"],
                        result.Properties["email"],
                        true, null, result.Properties["user_id"]);

                    // Reads CurrentAccount after authentication, so it depends on the account
                    // service having set the current account.
                    analyticService.SendEvent("Authentification", "Apple Signin", accountProvider.CurrentAccount.UserName);
                   
                    await navigationService.Navigate<MainViewModel>();
                }
            }
            catch (Exception e)
            {
                ErrorReportingUtility.Report(e);

                var exceptionType = e.GetType();

                // Every failure, whatever its type, is reported and then shows the same Apple
                // sign-in alert.
                dialogService.ShowAlertDialog(
                    LocalizedText("Error_ErrorOccured"),
                    LocalizedText("Error_Apple_Signin"),
                    LocalizedText("Error_OkButton_Text"));
            }
            finally
            {
                NewIsBusy = false;
            }
        }

        private async Task ExecuteSignInCommand()
        {

            // Clears any earlier inline error first, so a retry does not keep showing a stale
            // message.
            InitLoginByEmailError();
            // The network check comes first and uses a dialog; the two field checks after it use
            // the inline error. None of these early returns sets a busy flag.
            if (!await networkStatusService.IsNetworkAvailable())
            {
                dialogService.ShowAlertDialog(LocalizedText("Error_NetworkUnreachable_Title"), LocalizedText("Error_NetworkUnreachable_Message"), LocalizedText("Error_OkButton_Text"));
                return;
            }

            if (string.IsNullOrWhiteSpace(Email))
            {
                SetLoginByEmailError(LocalizedText("Error_EmailIsMandatory"));
                return;
            }

            if (string.IsNullOrWhiteSpace(Password))
            {
                SetLoginByEmailError(LocalizedText("Error_PasswordIsMandatory"));
                return;
            }

            try
            {
                // Paired with StopWorking in the finally block, which runs only once the try is
                // entered.
                StartWorking(LocalizedText("IsLoading_Message"));

                // ConfigureAwait(true) resumes on the captured context, so the property changes
                // and navigation that follow run where the UI expects them.
                var account = await accountService.SignInAsync(Email, Password).ConfigureAwait(true);

                // A null account is treated as bad credentials: inline error, an analytics event
                // and a LoginError message, with no dialog.
                if (account == null)
                {
                    NewIsBusy = true;

                    SetLoginByEmailError(LocalizedText("Error_InvalidEmailPassword"));
                    analyticService.SendEvent("Authentification", "ErrorLogIn", "BadUserNameOrPassword");
                    messengerSender.Publish(new LoginError());
                    NewIsBusy = false;
                }
                else
                {
                    analyticService.SendEvent("Authentification", "LogIn", account.UserName);

                    // Closes the sign-in screen first and then opens MainViewModel.
                    await navigationService.Close(this);
                    await navigationService.Navigate<MainViewModel>();
                }
            }
            catch (Exception ex)
            {
                // Any exception from sign-in, analytics or navigation ends here, is reported and
                // shows a generic authentication alert.
                ErrorReportingUtility.Report(ex);
                analyticService.SendEvent("Authentification", "ErrorLogIn", "Unknow");
                dialogService.ShowAlertDialog(LocalizedText("Error_ErrorOccured"), LocalizedText("Error_AuthenticationFailed"), LocalizedText("Error_OkButton_Text"));
            }
            finally
            {
                NewIsBusy = false;
                StopWorking();
            }
        }

        /// <summary>
        /// Cancelling Facebook login leaves the screen and all state as they are.
        /// </summary>
        public void HandleFacebookLoginCancel()
        {
        }

        /// <summary>
        /// The error text is reported at Info level before the user sees the generic Facebook
        /// alert.
        /// </summary>
        public void HandleFacebookLoginError(string error)
        {
            ErrorReportingUtility.Report("Facebook signin Error " + error, PelriRia.MobileApp.Business.Reporting.LogLevel.Info);
            dialogService.ShowAlertDialog(LocalizedText("Error_ErrorOccured"), LocalizedText("Error_UnableLoginFacebook"), LocalizedText("Error_OkButton_Text"));
        }

        /// <summary>
        /// Called with the platform login result; as an async void method it catches every
        /// exception itself, since no caller awaits it. An empty or whitespace token shows the
        /// alert without calling the service.
        /// </summary>
        public async void HandleFacebookLoginSuccess(string accessToken)
        {
            try
            {
                NewIsBusy = true;
                StartWorking(LocalizedText("IsLoading_Message"));

                if (!string.IsNullOrWhiteSpace(accessToken))
                    await ExecuteFacebookLogin(accessToken);
                else
                    dialogService.ShowAlertDialog(LocalizedText("Error_ErrorOccured"), LocalizedText("Error_UnableLoginFacebook"), LocalizedText("Error_OkButton_Text"));
            }
            catch (Exception ex)
            {
                ErrorReportingUtility.Report(ex);
                analyticService.SendEvent("Authentification", "ErrorFacebookLogin", "Unknow");
                dialogService.ShowAlertDialog(LocalizedText("Error_ErrorOccured"), LocalizedText("Error_UnableLoginFacebook"), LocalizedText("Error_OkButton_Text"));
            }
            finally
            {
                StopWorking();
                NewIsBusy = false;
            }
        }

        private async Task ExecuteFacebookLogin(string accessToken)
        {
            var (countryCode, _) = await DependencyService.Get<IUserInfoService>().GetCountry();

            // The last argument is true whenever PromoCode is non-null, even when it is an empty
            // string.
            var errors = await accountService.SignInWithFacebookAsync(accessToken, countryCode, PromoCode, PromoCode != null);

            // A non-null, empty error list means success. A list holding a DuplicatedEmail entry
            // gets the account-exists alert. A null list, or any other errors such as a single
            // "Other" entry, gets the generic alert.
            if (errors != null && !errors.Any())
            {
                analyticService.SendEvent("Authentification", "FacebookLogin", accountProvider.CurrentAccount.UserName);

                await navigationService.Close(this);
                await navigationService.Navigate<MainViewModel>();
            }
            else if (errors != null && errors.Any(c => c.MessageName == "DuplicatedEmail"))
            {
                analyticService.SendEvent("Authentification", "ErrorFacebookLogin", "DuplicatedEmail");
                dialogService.ShowAlertDialog(LocalizedText("Error_UnableAuthenticate"), LocalizedText("Error_AccountAlreadyExistEmail"), LocalizedText("Error_OkButton_Text"));
            }
            else
            {
                analyticService.SendEvent("Authentification", "ErrorFacebookLogin", "Unknow");
                dialogService.ShowAlertDialog(LocalizedText("Error_ErrorOccured"), LocalizedText("Error_UnableLoginFacebook"), LocalizedText("Error_OkButton_Text"));
            }
        }

        private void ExecuteNavigateToForgotPassword()
        {
            // Neither call is awaited; the close and the ForgotPasswordViewModel navigation are
            // started in that order, without waiting for either to finish.
            navigationService.Close(this);
            navigationService.Navigate<ForgotPasswordViewModel>();
        }

        private void InitLoginByEmailError()
        {
            ErrorMessage = string.Empty;
            IsOnError = false;
        }

        private void SetLoginByEmailError(string errorMessage)
        {
            ErrorMessage = errorMessage;
            IsOnError = true;
        }
    }
}
