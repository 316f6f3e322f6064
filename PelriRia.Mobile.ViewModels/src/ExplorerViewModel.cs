/*
 * Prepares a web-view screen for catalog content. Prepare copies the navigation parameters, then
 * Init builds WebviewLink for one of four sources: a quick search, a named selection, a CMS page
 * or the theme page. Each link carries a random number, the UI language, the current account token
 * and Version. MakeScript builds JavaScript that defines a Xamarin bridge object posting messages
 * to a WebKit message handler. Product taps arrive either through OnProductTapCommand or through a
 * MessagingCenter "ShowProduct" message, which is subscribed only between ViewAppearing and
 * ViewDisappeared. Both routes open SingleProductViewModel, or show an alert when there is no
 * Internet access.
 */
using MvvmCross.Commands;
using MvvmCross.Logging;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Catalog;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.MobileApp.Services;
using PelriRia.Mobile.ViewModels.Parameters;

namespace PelriRia.Mobile.ViewModels
{
    public class ExplorerViewModel : BaseViewModel<ExplorerViewModelParameters>
    {        
        /// <summary>
        /// Appended as the v query value to every link built in Init.
        /// </summary>
        public const string Version = "4";

        /// <summary>
        /// Read from Config on each access, not cached.
        /// </summary>
        public static string CatalogUrl => PelriRia.MobileApp.Business.Helpers.Config.GetCatalogServiceUrl();
        public static string ThemeUrl => PelriRia.MobileApp.Business.Helpers.Config.GetThemeServiceUrl();
        public static string SelectionUrl => PelriRia.MobileApp.Business.Helpers.Config.GetSelectionServiceUrl();
        /// <summary>
        /// Two-letter language code set by Init and sent as lng.
        /// </summary>
        string CurrentLang;

        readonly IAccountProvider accountProvider;

        readonly IMessageSender messageSender;
        private readonly IDialogService _dialogService;
        /// <summary>
        /// A new list is built on every access; these are the only lng values Init sends as they
        /// are.
        /// </summary>
        private List<string> possibleLangs => new List<string>() {  "fr", "en" };
        public string QuickSearch { get; set; }
        public string SelectionName { get; set; }
        public string CmsUrl { get; set; }

        public string WebviewLink { get; set; }

        private bool _hasInternet;
        public bool HasInternet
        {
            get => _hasInternet;
            set
            {
                _hasInternet = value;
                RaisePropertyChanged(() => HasInternet);
            }
        }
        private string _script;
        public string Script
        {
            get => _script;
            set
            {
                _script = value;
                RaisePropertyChanged(() => Script);
            }
        }

        public MvxCommand<ShowProductArg> OnProductTapCommand { get; set; }
           public ExplorerViewModel(IMvxNavigationService navigationService, IMessageSender messageSender, IAccountProvider accountProvider, IDialogService dialogService) : base(navigationService)
        {
            _dialogService = dialogService;
            this.accountProvider = accountProvider;
            this.messageSender = messageSender;
            OnProductTapCommand = new MvxCommand<ShowProductArg>(OnProductTapExecuted);

        }


        /// <summary>
        /// Copies the same three fields as Prepare, then builds Script. It does not build
        /// WebviewLink.
        /// </summary>
        public void Init(ExplorerViewModelParameters parameters)
        {
            if(parameters != null)
            {
                QuickSearch = parameters.QuickSearch;
                SelectionName = parameters.SelectionName;
                CmsUrl = parameters.CmsUrl;
            }
            MakeScript();
        }

        /// <summary>
        /// HasInternet is a snapshot taken once here, not updated later. NewIsBusy stays true for
        /// two seconds, so NotBusyObservable emits false and then true before the base
        /// initialization runs.
        /// </summary>
        public override async Task Initialize()
        {
            HasInternet = IsInternetAvailable;
            NewIsBusy = true;
            await Task.Delay(2000);
            NewIsBusy = false;
            await base.Initialize();

        }

        public override void ViewAppearing()
        {
            // The object sender type accepts the message from any sender. The matching Unsubscribe
            // in ViewDisappeared stops taps from navigating while this view is hidden.
            MessagingCenter.Subscribe<object, ShowProductArg>(this, "ShowProduct", (sender, args) =>
            {
                OnProductTapExecuted(args);
            });
            base.ViewAppearing();
        }

        public override void ViewDisappeared()
        {
            MessagingCenter.Unsubscribe<object, ShowProductArg>(this, "ShowProduct");
            base.ViewDisappeared();
        }

        /// <summary>
        /// Defines utf8_to_b64, which Base64-encodes a string's UTF-8 bytes, plus Xamarin.call and
        /// Xamarin.callAsync. Both functions JSON-serialize object arguments, pass other values
        /// unchanged, and post only that payload to the invokeAction handler.
        /// </summary>
        public void MakeScript()
        {
            StringBuilder sb = new StringBuilder();
            // Only this line ends with a newline; everything appended after it forms a single
            // line.
            sb.AppendLine("function utf8_to_b64( str ) {return window.btoa(unescape(encodeURIComponent( str )));}");
            sb.Append("window.Xamarin = {};");
            sb.Append("Xamarin.call = function (action, args) {");
            sb.Append("var json = typeof(args) == 'object' ? JSON.stringify(args) : args;");
            sb.Append("window.webkit.messageHandlers.invokeAction.postMessage(json);");
            sb.Append("};");
            sb.Append("Xamarin.callAsync = function (action, args, callbackName) {");
            sb.Append("var json = typeof(args) == 'object' ? JSON.stringify(args) : args;");
            sb.Append("window.webkit.messageHandlers.invokeAction.postMessage(json);");
            sb.Append("};");
            
            Script = sb.ToString();
        }

        /// <summary>
        /// Uses the current UI culture's language only if it is "fr" or "en". Any other language,
        /// for example "de", becomes "en".
        /// </summary>
        public void Init()
        {
            CurrentLang = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            if (!possibleLangs.Contains(CurrentLang))
            {
                CurrentLang = "en";
            }

            // Sources are checked in order: QuickSearch, then SelectionName, then CmsUrl, then the
            // theme page as the fallback. Values are escaped, so a search for "red shoes" is sent
            // as "red%20shoes".
            if(QuickSearch != null)
            {
                // Reads CurrentAccount.Token directly, so every branch needs a current account.
                WebviewLink = CatalogUrl + "?rand=" + new Random().Next().ToString() + "&lng=" + CurrentLang + "&ysauth=" + accountProvider.CurrentAccount.Token + "&quicksearch=" + Uri.EscapeDataString(QuickSearch) + "&v=" + Version;
            }
            else if (SelectionName != null)
                WebviewLink = SelectionUrl + "?rand=" + new Random().Next().ToString() + "&lng=" + CurrentLang + "&ysauth=" + accountProvider.CurrentAccount.Token + "&name=" + Uri.EscapeDataString(SelectionName) + "&v=" + Version;
            else if (CmsUrl != null)
            {
                // A CMS URL may already carry a query. "page?id=3" is continued with "&rand=",
                // while "page" gets "?rand=".
                var concatOperator = CmsUrl.Contains("?") ? "&" : "?";
                WebviewLink = CmsUrl + concatOperator + "rand=" + new Random().Next().ToString() + "&lng=" + CurrentLang + "&ysauth=" + accountProvider.CurrentAccount.Token + "&v=" + Version;
            }
            else
                WebviewLink = ThemeUrl + "?rand=" + new Random().Next().ToString() + "&lng=" + CurrentLang + "&ysauth=" + accountProvider.CurrentAccount.Token + "&v=" + Version;
        }

        /// <summary>
        /// A null parameter leaves the three properties unchanged. If all three are still null,
        /// Init builds the theme link.
        /// </summary>
        public override void Prepare(ExplorerViewModelParameters parameter)
        {
            if (parameter != null)
            {
                QuickSearch = parameter.QuickSearch;
                SelectionName = parameter.SelectionName;
                CmsUrl = parameter.CmsUrl;
            }
            Init();
        }

        void OnProductTapExecuted(ShowProductArg searchArg)
        {
            // Connectivity is checked live at tap time rather than through HasInternet.
            if (!IsInternetAvailable)
            {
                _dialogService.ShowAlertDialog(string.Empty, LocalizedText("NoInternetAvailable"), LocalizedText("OK"), null);
                return;
            }
            // Builds the product parameters from the tapped product's id and the tap argument
            // itself. NavigateFromSearch is set before navigating.
            var p = new ProductViewModelParameters(searchArg.product_id, null, searchArg, false);
            p.NavigateFromSearch = true;
            navigationService.Navigate<ProductViewModelParameters>(typeof(SingleProductViewModel), p);
        }
    }
}
