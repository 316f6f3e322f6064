/*
 * Runs a sign-up screen that offers three routes: an email address, Apple sign-in and Facebook.
 * The email route checks Email locally, then checks the network, then calls
 * CreateAccountAndSignIn. It shows field errors inline through ErrorMessage and IsOnError and
 * publishes SignUpError or AccountCreated. The Apple route runs only on iOS 13 or later and hands
 * the identity token to the account service. The Facebook command only broadcasts a request, and
 * the outcome returns through the three public HandleFacebookLogin methods. Busy state comes from
 * NewIsBusy and the StartWorking/StopWorking pair of the base class, and each path resets what it
 * set in a finally block.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.Logging;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using PelriRia.Mobile.ViewModels.PlatformSpecificServices;
using PelriRia.MobileApp.Business.Accounts.Events;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Analytics;
using PelriRia.MobileApp.Business.Helpers;
using PelriRia.MobileApp.Business.Reporting;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.Business.Shared;
using PelriRia.MobileApp.Business.Tracking.Events;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.MobileApp.Services;

namespace PelriRia.Mobile.ViewModels
{
    public class SignUpViewModel : BaseNavigationViewModel
    {
        private readonly IAccountProvider accountProvider;
        private readonly IAccountService accountService;
        private readonly INetworkStatusService networkStatusService;
        /// <summary>
        /// Used only on the email route, where it publishes SignUpError when a field error is found
        /// and AccountCreated on success.
        /// </summary>
        private readonly IMessageSender messengerSender;
        private readonly IDialogService dialogService;
        private readonly IAnalyticService analyticService;

        /// <summary>
        /// Backing fields for the bindable properties. Each setter below raises PropertyChanged
        /// only when the new value differs from the stored one.
        /// </summary>
        private string email;
        private bool isOnError;
        private string errorMessage;

        public string Email
        {
            get { return email; }
            set
            {
                if (email == value)
                    return;

                email = value;
                RaisePropertyChanged(() => Email);
            }
        }

        public bool IsOnError
        {
            get { return isOnError; }
            set
            {
                if (isOnError == value)
                    return;

                isOnError = value;
                RaisePropertyChanged(() => IsOnError);
            }
        }

        public string ErrorMessage
        {
            get { return errorMessage; }
            set
            {
                if (errorMessage == value)
                    return;

                errorMessage = value;
                RaisePropertyChanged(() => ErrorMessage);
            }
        }

        /// <summary>
        /// Built without a can-execute condition, so unlike the two commands below it is not
        /// disabled while the view model is busy.
        /// </summary>
        public MvxCommand SignUpCommand { get; private set; }

        public ICommand AppleSignUpCommand { get; private set; }

        public ICommand FacebookSignUpCommand { get; private set; }

        public SignUpViewModel(
            IMvxNavigationService navigationService,
            IAccountProvider accountProvider,
            IAccountService accountService,
            INetworkStatusService networkStatusService,
            IMessageSender messageSender,
            IDialogService dialogService,
            IAnalyticService analyticService,
            IMvxLogProvider logProvider)
            : base(logProvider, navigationService)
        {
            this.accountProvider = accountProvider;
            this.accountService = accountService;
            this.networkStatusService = networkStatusService;
            this.messengerSender = messageSender;
            this.dialogService = dialogService;
            this.analyticService = analyticService;

            SignUpCommand = new MvxCommand(ExecuteSignUpCommand);
            // Both of these commands take NotBusyObservable from the base class as their
            // can-execute source.
            FacebookSignUpCommand = ReactiveUI.ReactiveCommand.Create(ExecuteSignUpFacebook, NotBusyObservable);
            AppleSignUpCommand = ReactiveUI.ReactiveCommand.CreateFromTask(ExecuteAppleSignUpCommand, NotBusyObservable);
        }

        private void ExecuteSignUpFacebook()
        {
            // Sends a MessagingCenter message with this view model as sender and does nothing
            // more. The login result arrives later through HandleFacebookLoginSuccess,
            // HandleFacebookLoginError or HandleFacebookLoginCancel.
            Xamarin.Forms.MessagingCenter.Instance.Send(this, "LaunchFacebookLogin");
        }

        private async Task ExecuteAppleSignUpCommand()
        {
            try
            {
                // NewIsBusy is set before the platform check, so even the early return passes
                // through finally and is reset to false.
                NewIsBusy = true;
                // On a device that fails this check, for example iOS 12 where Major is 12 and 12 <
                // 13, the command returns with no dialog and no report.
                if (DeviceInfo.Platform != DevicePlatform.iOS || DeviceInfo.Version.Major < 13)
                {
                    return;
                }

                // Asks for the email and full-name scopes. The name, email and user_id entries are
                // then read from Properties by key, and an absent key makes the dictionary indexer
                // throw into the catch below.
                var result = await AppleSignInAuthenticator.AuthenticateAsync(
                    new AppleSignInAuthenticator.Options { IncludeEmailScope = true, IncludeFullNameScope = true });

                string language = DependencyService.Get<IUserInfoService>().GetDeviceLanguageCode();
                // The country code is upper-cased before it is sent, so "fr" becomes "FR".
                var (countryCode, _) = await DependencyService.Get<IUserInfoService>().GetCountry();
                await accountService.AuthenticateWithAppleSignin(
                    Config.AppleAuthUrl,
                    countryCode.ToUpper(),
                    result.IdToken,
                    language,
                    result.Properties["name"],
                    result.Properties["email"],
                    true,
                    null,
                    result.Properties["user_id"]);

                // Reads CurrentAccount after authentication has returned. If it is null, the
                // resulting exception lands in the catch and shows the sign-up error dialog.
                analyticService.SendEvent("Authentification", "Apple SignUp",
                    accountProvider.CurrentAccount.UserName);

                // Navigates without closing this view model first, unlike the email and Facebook
                // success paths.
                await navigationService.Navigate<MainViewModel>();
            }
            catch (Exception e)
            {
                ErrorReportingUtility.Report(e);

                dialogService.ShowAlertDialog(LocalizedText("Error_ErrorOccured"), LocalizedText("Error_UnableSignup"), LocalizedText("Error_OkButton_Text"));
            }
            finally
            {
                NewIsBusy = false;
            }
        }

        /// <summary>
        /// This is async void because MvxCommand needs a void action, so every exception has to be
        /// caught here, including failures in GetCountry or the network check.
        /// </summary>
        private async void ExecuteSignUpCommand()
        {
            try
            {
                // The country is fetched before any validation, so a GetCountry failure shows the
                // error dialog even when Email is empty.
                var (contryCode, country) = await DependencyService.Get<IUserInfoService>().GetCountry();

                // Clears the inline error from the previous attempt so that a stale message does
                // not stay visible.
                InitLoginByEmailError();

                if (string.IsNullOrWhiteSpace(Email))
                {
                    SetLoginByEmailError(LocalizedText("Error_EmailIsMandatory"));
                    return;
                }

                // Only requires an "@" to be present, so "a@" passes here and is left to the
                // server-side validation handled below.
                if (!Email.Contains("@"))
                {
                    SetLoginByEmailError(LocalizedText("Error_InvalidEmail"));
                    return;
                }

                // A missing network is reported in a dialog rather than inline, and the inline
                // error stays cleared.
                if (await networkStatusService.IsNetworkAvailable() == false)
                {
                    dialogService.ShowAlertDialog(LocalizedText("Error_NetworkUnreachable_Title"), LocalizedText("Error_NetworkUnreachable_Message"), LocalizedText("Error_OkButton_Text"));
                    return;
                }

                try
                {
                    // StartWorking is called only inside this inner try, so the finally's
                    // StopWorking pairs with it. The early returns above never start the working
                    // state.
                    StartWorking(LocalizedText("IsLoading_Message"));

                    // The call returns field-validation entries. ToArray makes the sequence
                    // enumerate once for the two lookups that follow.
                    var fieldsValidation = (await accountService.CreateAccountAndSignIn(Email, contryCode, null, false)).ToArray();

                    // Only entries whose FieldName is "Email" count as failure. Entries for other
                    // fields fall through to the success path.
                    if (fieldsValidation.Any(c => c.FieldName == "Email"))
                    {
                        // When several Email entries exist, the first one decides the message. For
                        // example, a DuplicatedEmail entry gives Error_AccountAlreadyExist and an
                        // analytics event with the same label.
                        string messageName = fieldsValidation.First(c => c.FieldName == "Email").MessageName;
                        switch (messageName)
                        {
                            case "DuplicatedEmail":
                                SetLoginByEmailError(LocalizedText("Error_AccountAlreadyExist"));
                                analyticService.SendEvent("Authentification", "ErrorSignUp",
                                    "DuplicatedEmail");
                                break;
                            case "InvalidEmail":
                                SetLoginByEmailError(LocalizedText("Error_InvalidEmail"));
                                analyticService.SendEvent("Authentification", "ErrorSignUp",
                                    "InvalidEmail");
                                break;
                            default:
                                SetLoginByEmailError(LocalizedText("Error_CannotCreateAccount"));
                                analyticService.SendEvent("Authentification", "ErrorSignUp",
                                    "Unknow");
                                break;
                        }

                        // SignUpError is published after the inline message has been set, and the
                        // method returns without navigating.
                        messengerSender.Publish(new SignUpError());
                        return;
                    }

                    messengerSender.Publish(new AccountCreated());

                    // This view model is closed first, and MainViewModel is shown after it.
                    await navigationService.Close(this);

                    await navigationService.Navigate<MainViewModel>();
                }
                catch (Exception e)
                {
                    // Covers failures from account creation, the publish and both navigation
                    // calls. StopWorking still runs in finally.
                    ErrorReportingUtility.Report(e);

                    dialogService.ShowAlertDialog(LocalizedText("Error_ErrorOccured"), LocalizedText("Error_UnableSignup"), LocalizedText("Error_OkButton_Text"));
                }
                finally
                {
                    StopWorking();
                }
            }
            catch (Exception ex)
            {
                // Catches anything thrown before the inner try, such as GetCountry or the network
                // check, and shows the same generic dialog.
                ErrorReportingUtility.Report(ex);

                dialogService.ShowAlertDialog(LocalizedText("Error_ErrorOccured"), LocalizedText("Error_UnableSignup"), LocalizedText("Error_OkButton_Text"));
            }
        }

        /// <summary>
        /// A cancelled Facebook login leaves the screen as it is, with no dialog, report or
        /// analytics event.
        /// </summary>
        public void HandleFacebookLoginCancel()
        {
        }

        public void HandleFacebookLoginError(string error)
        {
            // The error text from the Facebook flow is reported as a plain message, and the user
            // sees the generic Facebook failure dialog.
            ErrorReportingUtility.Report("Facebook signup error. Message: " + error, LogLevel.Error);

            dialogService.ShowAlertDialog(LocalizedText("Error_ErrorOccured"), LocalizedText("Error_UnableLoginFacebook"), LocalizedText("Error_OkButton_Text"));
        }

        /// <summary>
        /// Sets both NewIsBusy and the working indicator, and finally clears both whatever the
        /// outcome. An empty or whitespace token shows the failure dialog without contacting the
        /// account service.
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
                analyticService.SendEvent("Authentification", "ErrorFacebookLogin",
                    "Unknow");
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
            // The country code is passed as returned, without the upper-casing used on the Apple
            // route.
            var (countryCode, _) = await DependencyService.Get<IUserInfoService>().GetCountry();
            var errors = await accountService.SignInWithFacebookAsync(accessToken, countryCode, null, false);

            // Only a non-null, empty error list counts as success. A null result falls into the
            // generic failure branch.
            if (errors != null && !errors.Any())
            {
                analyticService.SendEvent("Authentification", "FacebookLogin",
                    accountProvider.CurrentAccount.UserName);
                await navigationService.Close(this);
                await navigationService.Navigate<MainViewModel>();
            }
            else
            {
                // A DuplicatedEmail entry on any field selects the "account already exists"
                // dialog. Any other mix of errors gives the generic one.
                if (errors != null && errors.Any(c => c.MessageName == "DuplicatedEmail"))
                {
                    analyticService.SendEvent("Authentification", "ErrorFacebookLogin",
                        "DuplicatedEmail");
                    dialogService.ShowAlertDialog(LocalizedText("Error_UnableAuthenticate"), LocalizedText("Error_AccountAlreadyExistEmail"), LocalizedText("Error_OkButton_Text"));
                }
                else
                {
                    analyticService.SendEvent("Authentification", "ErrorFacebookLogin",
                        "Unknow");
                    dialogService.ShowAlertDialog(LocalizedText("Error_ErrorOccured"), LocalizedText("Error_UnableLoginFacebook"), LocalizedText("Error_OkButton_Text"));
                }
            }
        }

        /// <summary>
        /// Pairs with SetLoginByEmailError. The two always change ErrorMessage and IsOnError
        /// together so that the bound view stays consistent.
        /// </summary>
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
