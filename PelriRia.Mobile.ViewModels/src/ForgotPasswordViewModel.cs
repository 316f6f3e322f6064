/*
 * Handles a password-reset request for the email entered on screen. The command clears any
 * previous inline error and rejects a blank email inline. It stops with a dialog when the network
 * is unreachable, and otherwise calls the account service while showing a busy state. A false
 * result becomes an inline account-not-found error, a true one shows a confirmation dialog whose
 * callback closes this view model, and exceptions are reported and shown in an error dialog. The
 * three bound properties raise change notifications only when their value actually changes.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using PelriRia.Mobile.ViewModels.Resources;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Reporting;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.Services;

namespace PelriRia.Mobile.ViewModels
{
    public class ForgotPasswordViewModel : BaseViewModel
    {
        private readonly IAccountService accountService;
        private readonly INetworkStatusService networkStatusService;
        private readonly IDialogService dialogService;

        private string email;
        private bool isOnError;
        private string errorMessage;

        public ForgotPasswordViewModel(IMvxNavigationService navigationService, IAccountService accountService, INetworkStatusService networkStatusService,
            IDialogService dialogService) : base(navigationService)
        {
            this.accountService = accountService;
            this.networkStatusService = networkStatusService;
            this.dialogService = dialogService;

            ForgotPasswordCommand = new MvxAsyncCommand(ExecuteForgotPasswordCommand);
        }

        public string Email
        {
            get { return email; }
            set
            {
                if (email != value)
                {
                    email = value;
                    RaisePropertyChanged(() => Email);
                }
            }
        }

        public bool IsOnError
        {
            get { return isOnError; }
            set
            {
                if (isOnError != value)
                {
                    isOnError = value;
                    RaisePropertyChanged(() => IsOnError);
                }
            }
        }

        public string ErrorMessage
        {
            get { return errorMessage; }
            set
            {
                if (errorMessage != value)
                {
                    errorMessage = value;
                    RaisePropertyChanged(() => ErrorMessage);
                }
            }
        }

        public MvxAsyncCommand ForgotPasswordCommand { get; private set; }

        /// <summary>
        /// StartWorking is called only inside the try, after both early returns, so every path that
        /// starts the busy state reaches StopWorking in finally.
        /// </summary>
        private async Task ExecuteForgotPasswordCommand()
        {
            InitLoginByEmailError();
            // Whitespace-only input counts as empty. For example, "  " sets the mandatory-email
            // error without any network call.
            if (string.IsNullOrWhiteSpace(Email))
            {
                SetLoginByEmailError(LocalizedText("Error_EmailIsMandatory"));
                return;
            }

            bool isNetworkAvailable = await networkStatusService.IsNetworkAvailable();

            if (!isNetworkAvailable)
            {
                dialogService.ShowAlertDialog(LocalizedText("Error_NetworkUnreachable_Title"),
                                              LocalizedText("Error_NetworkUnreachable_Message"),
                                              LocalizedText("Error_OkButton_Text"),
                                              null,
                                              null,
                                              null);
                return;
            }

            try
            {
                StartWorking(LocalizedText("IsLoading_Message"));

                var isOk = await accountService.ForgotPasswordAsync(Email);

                // False is treated as an unknown account and shown inline rather than in a dialog.
                if (!isOk)
                {
                    SetLoginByEmailError(LocalizedText("Error_AccountNotFound"));
                }
                else
                {
                    // Closing is left to the callback passed with the OK label, so the screen
                    // stays open until the confirmation dialog is answered.
                    dialogService.ShowAlertDialog(LocalizedText("Request_send"), LocalizedText("Request_WillReceivePassword"), LocalizedText("Error_OkButton_Text"), () =>
                    {
                        _navigationService.Close(this);
                    });
                }
            }
            catch (Exception e)
            {
                // Any exception from the request is reported, then shown as a generic dialog. The
                // inline error fields stay as they were cleared at the start.
                ErrorReportingUtility.Report(e);

                dialogService.ShowAlertDialog(LocalizedText("Error_ErrorOccured"),
                                              LocalizedText("Error_CannotReInitPassword"),
                                              LocalizedText("Error_OkButton_Text"),
                                              null,
                                              null,
                                              null);
            }
            finally
            {
                StopWorking();
            }
        }

        /// <summary>
        /// Called at the start of every attempt so that an earlier error does not stay visible.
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
