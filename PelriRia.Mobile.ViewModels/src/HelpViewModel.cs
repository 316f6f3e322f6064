/*
 * Backs the help screen. Each link command builds a portal address from a language-dependent base
 * and opens it through URLTapped, which shows an error dialog if opening throws before a task is
 * returned. The support command composes an email whose subject carries the signed-in account's
 * email and id when there is one. JsCallBack handles mailto and tel links after stripping quotes,
 * dialling only when cellular data is reported enabled. Prepare ignores its parameter.
 */
using System.Threading.Tasks;
using MvvmCross.ViewModels;
using MvvmCross.Navigation;
using System.Globalization;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using System.Windows.Input;
using ReactiveUI;
using System;
using PelriRia.MobileApp.Business.Services;
using PelriRia.Mobile.ViewModels.Parameters;
using PelriRia.MobileApp.Services;
using Xamarin.Essentials;
using System.Collections.Generic;
using PelriRia.MobileApp;

namespace PelriRia.Mobile.ViewModels
{
    public class HelpViewModel : BaseViewModel<HelpViewModelParameters>
    {
        private readonly IAccountProvider accountProvider;
        private readonly IMessageSender messageSender;
        private readonly IPhoneService phoneService;
        private readonly IDialogService _dialogService;
        private string webviewLink;

        /// <summary>
        /// Returns "en" when the current culture's two-letter language name contains "en",
        /// otherwise an empty string. For example, French gives "fr", so GetBaseURL uses the host
        /// without a language subdomain, while English adds an "en." subdomain.
        /// </summary>
        public string GetLanguageCode => CultureInfo.CurrentCulture.TwoLetterISOLanguageName.ToLower().Contains("en") ? "en" : string.Empty;
        private string GetBaseURL => string.IsNullOrEmpty(GetLanguageCode) ? "https://books-portal.example" : $"https://{GetLanguageCode}.books-portal.example";

        public ICommand SellingConditionsLinkTapedCommand { get; private set; }
        public ICommand PersonalDataChartLinkTapedCommand { get; private set; }
        public ICommand UnsubscribeLinkTapedCommand { get; private set; }
        public ICommand AccountSettingsLinkTappedCommand { get; private set; }
        public ICommand ContactPelririaSupportLinkTappedCommand { get; private set; }
        public ICommand NavigateToURLCommand { get; private set; }

        public HelpViewModel(IMvxNavigationService navigationService, IMessageSender messageSender, IAccountProvider accountProvider, IPhoneService phoneService, IDialogService dialogService) : base(navigationService)
        {
            this.accountProvider = accountProvider;
            this.messageSender = messageSender;
            this.phoneService = phoneService;
            _dialogService = dialogService;

            // Create<Task> makes the Task returned by MailToSupportPelriria the command's output.
            // The other commands use CreateFromTask, which awaits their tasks.
            ContactPelririaSupportLinkTappedCommand = ReactiveCommand.Create<Task>(MailToSupportPelriria);
            AccountSettingsLinkTappedCommand = ReactiveCommand.CreateFromTask(NavigateToAccountSettingsURL);
            UnsubscribeLinkTapedCommand = ReactiveCommand.CreateFromTask(NavigateToUnsubscribeURL);
            PersonalDataChartLinkTapedCommand = ReactiveCommand.CreateFromTask(NavigateToChartURL);
            SellingConditionsLinkTapedCommand = ReactiveCommand.CreateFromTask(NavigateToSellingConditionURL);
            NavigateToURLCommand = ReactiveCommand.CreateFromTask<string>(URLTapped);
        }

        private async Task MailToSupportPelriria()
        {
            // With no current account the subject stays empty, so the mail is still composed, just
            // without client details.
            string clientInfo = "";
            if (accountProvider.CurrentAccount != null) //if connected
                clientInfo = $@" Support request from Client: (clientEmail: {accountProvider.CurrentAccount.Email}, client : {accountProvider.CurrentAccount.Id})";

            var message = new EmailMessage
            {
                Subject = clientInfo,
                To = new List<string>() { "user.support@books-portal.example" }
            };

            // Failures of ComposeAsync are not caught here and pass to the caller.
            await Email.ComposeAsync(message);
        }

        private Task NavigateToAccountSettingsURL()
        {
            string url = $"{GetBaseURL}/Account/Settings#account-password";
            return URLTapped(url);
        }

        private Task NavigateToUnsubscribeURL()
        {
            string url = $"{GetBaseURL}/Static/Faq#faq-unsubscription";
            return URLTapped(url);
        }
        private Task NavigateToSellingConditionURL()
        {
            string url = $"{GetBaseURL}//Static?name=cgu";
            return URLTapped(url);
        }

        private Task NavigateToChartURL()
        {
            string url = $"{GetBaseURL}//Static?name=charte";
            return URLTapped(url);
        }

        /// <summary>
        /// The browser task is returned, not awaited. The finally block therefore clears NewIsBusy
        /// as soon as OpenAsync has started, and only exceptions thrown before a task is returned,
        /// such as from the Uri constructor, reach the catch.
        /// </summary>
        private Task URLTapped(string url)
        {
            try
            {
                NewIsBusy = true;
                Uri uri = new Uri(url);

                return Browser.OpenAsync(uri);
            }
            catch (Exception)
            {
                _dialogService.ShowAlertDialog(LocalizedText("Error"),
                            LocalizedText("NoBrowserError"),
                            LocalizedText("Error_OkButton_Text"), null, null, null);
                return Task.CompletedTask;
            }
            finally
            {
                NewIsBusy = false;
            }

        }

        [Obsolete]
        public bool JsCallBack(string href)
        {
            // Quotes are removed before matching. For example, "\"tel:555\"" becomes "tel:555",
            // and the number passed on is "555".
            var action = href.Replace("\"", "");
            if (action.StartsWith("mailto:"))
            {
                return true;
            }
            else if (action.StartsWith("tel:"))
            {
                var number = action.Replace("tel:", "");
                // The number is dialled only when the nullable flag is present and true. An
                // unknown state skips dialling, but the link is still reported as handled.
                if (phoneService.IsCellularDataEnabled.HasValue && phoneService.IsCellularDataEnabled.Value)
                {
                    phoneService.DialNumber(number);
                }
                return true;
            }
            // False means the href was neither a mailto nor a tel link.
            return false;
        }

        /// <summary>
        /// The navigation parameter is accepted but neither stored nor used.
        /// </summary>
        public override void Prepare(HelpViewModelParameters parameter)
        {
        }
    }
}
