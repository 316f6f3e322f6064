/*
 * Backs the detail page for a single product and keeps its bound state in step with downloads,
 * favorites and offline copies. Prepare stores the navigation parameters, and Initialize reads
 * them to load the product. When online the product comes from the remote service; when offline it
 * comes from the cached home, last-reading, favorite or offline lists. Initialize also fetches
 * suggestions and the audio size, and registers download callbacks by product id, which
 * ViewDestroy later removes. Those callbacks update progress and offline state, and can open the
 * book after a download started by reading, using a static id shared by every instance. Every tap
 * command is enabled only while NewIsBusy is false.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using HtmlAgilityPack;
using Microsoft.AppCenter.Crashes;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using ReactiveUI;
using Xamarin.Essentials;
using Xamarin.Forms;
using PelriRia.Mobile.ViewModels.Parameters;
using PelriRia.MobileApp;
using PelriRia.MobileApp.Business;
using PelriRia.MobileApp.Business.Cms.Services;
using PelriRia.MobileApp.Business.Favorites.Commands;
using PelriRia.MobileApp.Business.Favorites.Events;
using PelriRia.MobileApp.Business.Offlines.Commands;
using PelriRia.MobileApp.Business.Offlines.Events;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.Business.Products.RemoteModels;
using PelriRia.MobileApp.Business.Reader.Commands;
using PelriRia.MobileApp.Business.Reporting;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.Business.Tracking.Services;
using PelriRia.MobileApp.Catalog;
using PelriRia.MobileApp.FavoritesPage.ViewModel;
using PelriRia.MobileApp.HomePage.Bus;
using PelriRia.MobileApp.HomePage.ViewModel;
using PelriRia.MobileApp.Infrastructure.Persistence.Repositories;
using PelriRia.MobileApp.LastReadings.ViewModel;
using PelriRia.MobileApp.OfflinesPage.ViewModel;
using PelriRia.MobileApp.Services;
using PelriRia.MobileApp.Shared;
using PelriRia.Rest;
using Point = System.Drawing.Point;
using PelriRia.Mobile.ViewModels.Resources;
using PelriRia.MobileApp.Business.Products.Services.Concretes;
using PelriRia.MobileApp.Business.Products.Services.Exceptions;
using PelriRia.MobileApp.Business.Rights.Services;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.MobileApp.Business.Products.Services;

namespace PelriRia.Mobile.ViewModels
{
    public class SingleProductViewModel : BaseViewModel<ProductViewModelParameters>
    {
        /// <summary>
        /// Number of suggestions asked for in each request to the suggestion service.
        /// </summary>
        private const int SuggestionsRequestCount = 6;

        /// <summary>
        /// Set when a read is started. The next progress callback turns it into
        /// _productIdToReadAfterDownload, so the finished download opens the book instead of being
        /// saved as offline. An offline tap clears it.
        /// </summary>
        private bool _isInReadMode = false;
        public readonly IAccountProvider _accountProvider;
        private readonly IMessageSender _messageSender;
        private readonly IProductSuggestionService _productSuggestionService;
        private readonly IDialogService _dialogService;
        public readonly IStorageDirectories _storageDirectoriesService;
        private IProductExtensions _productExtentions;
        private IProductRightsProvider _rightsProvider;
        private IProductSecurityService _productSecurityService;
        private readonly IProductSearchService _productSearchService;
        private readonly IProductRemoteService _productremoteService;
        public IProductFileService _productFileService;
        public IInAppPurchaseService _inAppPurchaseService;
        public ICountryConfigService _countryConfigService;
        /// <summary>
        /// Static, so every instance shares it. It holds the id of a product whose download came
        /// from a read tap, and 0 means none is pending. OnDownloadCompleted or ViewAppeared opens
        /// that book and resets it to 0.
        /// </summary>
        private static int _productIdToReadAfterDownload;

        private readonly IHomePresenter _homePresenter;
        private readonly IOfflineListPresenter _offlinePresenter;
        private readonly IOfflineRepository _offlineStorage;
        private readonly IFavoriteListPresenter _favoritePresenter;
        private readonly IFavoriteRepository favoriteStorage;
        private readonly ILastReadingsPresenter lastReadingPresenter;
        private readonly ICmsService cmsService;

        private ProductViewModelParameters parameters;

        private bool _isUserSubscribed;
        private double _audioSize;
        private string _extension;

        private ProductModel _product;
        private bool _hasSuggestions;
        private ObservableCollection<ProductModel> _suggestions;
        private float _productDownloadProgress;
        private bool _isFavorite;
        private bool _isOffline;
        private bool _internetAvailable;
        private bool _isAvailableLocally;
        private bool _isAudio;
        private string _formatedReadTime;

        /// <summary>
        /// Set by Initialize when loading fails in any way other than denied access. It lets
        /// ShowErrorMessageAfterInitialization choose the generic error text.
        /// </summary>
        public bool InitializationErrorOccured { get; set; } = false;
        /// <summary>
        /// Set when loading throws AccessToProductDeniedException. Unlike other failures, that
        /// exception is not rethrown.
        /// </summary>
        public bool AccessToProductDenied { get; set; } = false;

        public int SelectedProductId { get; private set; }

        /// <summary>
        /// Raised once by Initialize whether loading succeeded, was denied or failed, so listeners
        /// always learn that loading has ended.
        /// </summary>
        public event Action ProductLoadedEvent;

        public ShowProductArg SearchArgs { get; private set; }

        public bool IsUserSubscribed
        {
            get => _isUserSubscribed;
            set
            {
                _isUserSubscribed = value;
                RaisePropertyChanged(() => IsUserSubscribed);
            }
        }

        public double AudioSize
        {
            get => _audioSize;
            set
            {
                _audioSize = value;
                RaisePropertyChanged(() => AudioSize);
            }
        }

        public string Extension
        {
            get => _extension;
            set
            {
                _extension = value;
                RaisePropertyChanged(() => Extension);
            }
        }

        public ProductModel Product
        {
            get => _product;
            set
            {
                _product = value;
                RaisePropertyChanged(() => Product);
            }
        }

        /// <summary>
        /// Holds the last list returned by the suggestion service. The finally block of Initialize
        /// derives HasSuggestions from it, because items added to ObservableSuggestions one by one
        /// do not pass through that property's setter.
        /// </summary>
        public List<ProductModel> Suggestions { get; set; }

        public bool HasSuggestions
        {
            get => _hasSuggestions;
            set
            {
                _hasSuggestions = value;
                RaisePropertyChanged(() => HasSuggestions);
            }
        }

        public ObservableCollection<ProductModel> ObservableSuggestions
        {
            get => _suggestions;
            set
            {
                _suggestions = value;
                // Only replacing the whole collection updates HasSuggestions here; a null value
                // leaves the flag as it was.
                if (value != null) HasSuggestions = value.Any();
                RaisePropertyChanged(() => ObservableSuggestions);
            }
        }

        public float ProductDownloadProgress
        {
            get => _productDownloadProgress;
            set
            {
                _productDownloadProgress = value;
                RaisePropertyChanged(() => ProductDownloadProgress);
            }
        }

        public string FormatedReadTime
        {
            get => _formatedReadTime;
            set
            {
                _formatedReadTime = value;
                RaisePropertyChanged(() => FormatedReadTime);
            }
        }

        public bool IsFavorite
        {
            get => _isFavorite;
            set
            {
                _isFavorite = value;
                RaisePropertyChanged(() => IsFavorite);
            }
        }

        public bool IsOffline
        {
            get => _isOffline;
            set
            {
                _isOffline = value;
                RaisePropertyChanged(() => IsOffline);
            }
        }

        /// <summary>
        /// Set once in Initialize as a snapshot; the tap handlers read IsInternetAvailable directly
        /// at the moment of the tap.
        /// </summary>
        public bool HasInternet
        {
            get => _internetAvailable;
            set
            {
                _internetAvailable = value;
                RaisePropertyChanged(() => IsInternetAvailable);
            }
        }

        public bool IsAvailableLocally
        {
            get => _isAvailableLocally;
            set
            {
                _isAvailableLocally = value;
                RaisePropertyChanged(() => IsAvailableLocally);
            }
        }

        public bool IsAudio
        {
            get => _isAudio;
            set
            {
                _isAudio = value;
                RaisePropertyChanged(() => IsAudio);
            }
        }

        /// <summary>
        /// Each of these Mvx commands is enabled only while NewIsBusy is false.
        /// SingleProductViewModel_PropertyChanged refreshes them whenever the busy flag changes.
        /// </summary>
        public MvxCommand OnReadTapCommand { get; private set; }
        public MvxCommand OnSyncTapCommand { get; private set; }
        public MvxCommand<Tuple<bool, Action>> OnFavoriteTapCommand { get; private set; }
        public MvxCommand<Tuple<bool, Action>> OnOfflineTapCommand { get; private set; }
        public MvxAsyncCommand<ProductModel> OnSuggestTapCommand { get; private set; }
        public ICommand OnProductDescriptionTapped { get; private set; }

        public ICommand NavigateBackCommand { get; private set; }

        /// <summary>
        /// Builds its own ProductSecurityService from the account provider, the product request and
        /// a new CryptographyService, instead of receiving one. Each construction also records an
        /// "OpenProduct" action through the tracker resolved from the IoC container.
        /// </summary>
        public SingleProductViewModel(
            IMvxNavigationService navigationService,
            IAccountProvider accountProvider,
            IMessageSender messageSender,
            IProductSuggestionService productSuggestionService,
            IDialogService dialogService,
            IProductFileService productFileService,
            IInAppPurchaseService inAppPurchaseService,
            ICountryConfigService countryConfigService,
            IProductSearchService productSearchService,
            IProductRemoteService productremodeService,
            IStorageDirectories storageDirectoriesService,
            IHomePresenter homePresenter,
            ILastReadingsPresenter lastReadingPresenter,
            IOfflineListPresenter offlinePresenter,
            IOfflineRepository offlineStorage,
            IFavoriteListPresenter favoritePresenter,
            IProductExtensions productExtentions,
            IProductRightsProvider rightsProvider,
            IProductRequest productRequest) : base(
            navigationService)
        {
            _productExtentions = productExtentions;
            _rightsProvider = rightsProvider;
            _productSecurityService = new ProductSecurityService(accountProvider, productRequest, new CryptographyService());

            Suggestions = new List<ProductModel>();
            ObservableSuggestions = new ObservableCollection<ProductModel>();

            _accountProvider = accountProvider;
            _messageSender = messageSender;
            _productSuggestionService = productSuggestionService;
            _dialogService = dialogService;
            _productFileService = productFileService;
            _inAppPurchaseService = inAppPurchaseService;
            _countryConfigService = countryConfigService;
            _productSearchService = productSearchService;
            _productremoteService = productremodeService;
            _storageDirectoriesService = storageDirectoriesService;

            this.lastReadingPresenter = lastReadingPresenter;
            _homePresenter = homePresenter;
            _offlinePresenter = offlinePresenter;
            _offlineStorage = offlineStorage;
            _favoritePresenter = favoritePresenter;

            OnReadTapCommand = new MvxCommand(OnReadTapExecuted, () => !NewIsBusy);
            OnSyncTapCommand = new MvxCommand(OnSyncTapExecuted, () => !NewIsBusy);
            OnFavoriteTapCommand = new MvxCommand<Tuple<bool, Action>>(OnFavoriteTapExecuted, _ => !NewIsBusy);
            OnOfflineTapCommand = new MvxCommand<Tuple<bool, Action>>(OnOfflineTapExecuted, _ => !NewIsBusy);
            // The final false sets allowConcurrentExecutions, so the command reports itself
            // unavailable while one navigation is still running.
            OnSuggestTapCommand = new MvxAsyncCommand<ProductModel>(OnSuggestTapExecuted, _ => !NewIsBusy, false);
            NavigateBackCommand = ReactiveCommand.CreateFromTask(NavigateBack); 
            OnProductDescriptionTapped = ReactiveCommand.CreateFromTask(ProductDescriptionTapped);

            var tracker = Mvx.IoCProvider.Resolve<IMobileAppTracker>();
            tracker.MeasureAction("OpenProduct");

            // This subscription is removed in ViewDisappearing and added again in ViewAppeared.
            PropertyChanged += SingleProductViewModel_PropertyChanged;
        }

        /// <summary>
        /// Passes busy changes on: refreshes CanExecute on the five Mvx commands and broadcasts the
        /// new value as "IsBusyChangedMessage" through MessagingCenter. The two ReactiveUI commands
        /// do not depend on NewIsBusy.
        /// </summary>
        private async void SingleProductViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(NewIsBusy))
            {
                OnReadTapCommand.RaiseCanExecuteChanged();
                OnSyncTapCommand.RaiseCanExecuteChanged();
                OnFavoriteTapCommand.RaiseCanExecuteChanged();
                OnOfflineTapCommand.RaiseCanExecuteChanged();
                OnSuggestTapCommand.RaiseCanExecuteChanged();
                MessagingCenter.Instance.Send(this, "IsBusyChangedMessage", NewIsBusy);
            }
        }

        public override void ViewDisappearing()
        {
            // Unsubscribed on disappearing, so busy changes no longer refresh the commands until
            // the page appears again.
            PropertyChanged -= SingleProductViewModel_PropertyChanged;
            base.ViewDisappearing();
        }

        /// <summary>
        /// Collects every anchor with an href in the product description. A single link opens
        /// directly in the browser, and several links are offered in an action sheet. With no links
        /// nothing happens.
        /// </summary>
        public async Task ProductDescriptionTapped()
        {
            var doc = new HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml(Product.Description);

            var keyWordsAndUrls = new Dictionary<string, string>();

            HtmlNodeCollection nodes = doc.DocumentNode.SelectNodes("//a[@href]");
            if (nodes != null)
            {
                // The numeric prefix keeps dictionary keys unique, since Dictionary.Add throws on
                // a duplicate key. For example, two links both labelled "Shop" become "1: Shop"
                // and "2: Shop".
                var index = 1;
                foreach (var link in nodes)
                {
                    var hrefValue = link.GetAttributeValue("href", string.Empty);
                    keyWordsAndUrls.Add($"{index}: {link.InnerText.Trim()}", hrefValue);
                    index++;
                }
            }

            if (keyWordsAndUrls.Any())
            {
                if (keyWordsAndUrls.Count == 1)
                {
                    await Browser.OpenAsync(new Uri(keyWordsAndUrls.First().Value), BrowserLaunchMode.SystemPreferred);
                }
                else
                {
                    var selectedOption = await _dialogService.ShowSingleChoiceActionSheetDialog(LocalizedText("SelectURLPopupTitle"), keyWordsAndUrls.Select(keys => keys.Key).ToList(), LocalizedText("Cancel"), null);
                    // The chosen label is matched back to its URL. Any result that matches no key
                    // opens nothing.
                    var selectedKV = keyWordsAndUrls.Where(kv => kv.Key == selectedOption);

                    if (selectedKV.Any())
                    {
                        var url = selectedKV.Select(kv => kv.Value).First();
                        await Browser.OpenAsync(new Uri(url), BrowserLaunchMode.SystemPreferred);
                    }
                }
            }
        }

        /// <summary>
        /// Turns an estimate into localized text, rounded to 5-minute steps above 5 minutes. For
        /// example, 0 returns null; 3.6 min becomes "4 minutes"; 37 min becomes (39/5)*5 = "35
        /// minutes"; 1 h 58 min becomes "2 hours", the rounded 60 minutes being carried into the
        /// hour; anything over 4 h gets a fixed text.
        /// </summary>
        public string GetFormatedEstimatedReadTime(TimeSpan estimatedReadTime)
        {
            if (estimatedReadTime.TotalSeconds == 0) return null;
            if (estimatedReadTime.TotalHours > 4)
                return LocalizedText("ReadTime_More4hours");
            if (estimatedReadTime.TotalMinutes < 5)
            {
                // Below 5 minutes the value is rounded to the nearest whole minute, with halves
                // going up; for example, 2.5 becomes 3.
                var minutes = (int)Math.Round(estimatedReadTime.TotalMinutes, MidpointRounding.AwayFromZero);
                return minutes + " " + LocalizedText(minutes > 1 ? "ReadTime_Minutes" : "ReadTime_Minute");
            }
            if (estimatedReadTime.TotalHours < 1)
                return ((int)((estimatedReadTime.TotalMinutes + 2) / 5) * 5) + " " + LocalizedText("ReadTime_Minutes");

            // Uses only the minutes component (0 to 59) of the span, because the whole hours are
            // counted on the next line. For example, 2 h 12 min gives (14/5.0) = 2.8, which
            // becomes 2*5 = 10, so the text reads "2 hours and 10 minutes".
            var minutesGood = (int)((estimatedReadTime.Minutes + 2) / 5.0) * 5;
            var hours = (int)estimatedReadTime.TotalHours + minutesGood / 60;
            // After any full hour has been carried, only the leftover minutes stay; 60 becomes 0,
            // so the hours-only text is used.
            minutesGood %= 60;

            if (minutesGood == 0) return hours + " " + LocalizedText(hours > 1 ? "ReadTime_Hours" : "ReadTime_Hour");

            return hours + " " + LocalizedText(hours > 1 ? "ReadTime_Hours" : "ReadTime_Hour") + " " + LocalizedText("ReadTime_And") + " " + minutesGood + " " + LocalizedText(minutesGood > 1 ? "ReadTime_Minutes" : "ReadTime_Minute");
        }

        /// <summary>
        /// Replaces Suggestions and appends its items to ObservableSuggestions without clearing
        /// that collection first. Failures are reported and swallowed, so Initialize carries on
        /// without suggestions.
        /// </summary>
        public async Task GetProductSuggestionsAsync(int productId)
        {
            try
            {
                var result = await _productSuggestionService.GetProductSuggestionsAsync(productId, SuggestionsRequestCount);
                Suggestions = result.ToList();
                foreach (var suggestion in Suggestions)
                {
                    ObservableSuggestions.Add(suggestion);
                }
            }
            catch (Exception e)
            {
                ErrorReportingUtility.Report(e);
            }
        }

        /// <summary>
        /// Resets the shown progress and clears the busy flag, whatever the event arguments
        /// contain.
        /// </summary>
        private void OnDownloadCanceled(object sender, DownloadCanceledEventArgs e)
        {
            Product.PercentageDownloadProgress = 0;
            NewIsBusy = false; 
        }

        private void OnDownloadProgress(object sender, DownloadProgressEventArgs e)
        {
            // Errors in this callback are caught and dropped, so a failed progress update never
            // reaches the download service.
            try
            {
                // The first progress event after a read tap records the current product as the one
                // to open when its download completes.
                if (_isInReadMode)
                {
                    _productIdToReadAfterDownload = Product.Id;
                    _isInReadMode = false;
                }

                LogIssue($"Download progress received for product: {e.ProductId} at {e.Percent} = {e.Percent * 100}%");

                // Lifted comparisons on a null Percent yield false, so a missing value clears
                // busy. For example, 0.4 sets busy and 1 clears it.
                NewIsBusy = e.Percent > 0 && e.Percent < 1;
                if (e.Percent.HasValue)
                {
                    ProductDownloadProgress = e.Percent.Value;
                    Product.PercentageDownloadProgress = e.Percent.Value;
                }
                else
                {
                    ProductDownloadProgress = 0f;
                    Product.PercentageDownloadProgress = 0;
                }
            }
            catch (Exception)
            {
            }
        }

        private void LogIssue(string message)
        {
        }

        /// <summary>
        /// Treats a failed download as the end of the offline copy: it publishes OfflineRemoved for
        /// the current user and product, clears IsOffline and shows an alert.
        /// </summary>
        private void OnDownloadErrorOccured(object sender, DownloadErrorEventArgs e)
        {
            _messageSender.Publish(new OfflineRemoved { UserId = _accountProvider.CurrentAccount.Id, ProductId = _product.Id });
            IsOffline = false;
            _dialogService.ShowAlertDialog(LocalizedText("DownloadErrorOccured"), LocalizedText("DownloadErrorDescription"), LocalizedText("OK"));
        }

        private void OnDownloadCompleted(object sender, DownloadCompletedEventArgs e)
        {
            // Ignores completions for any product other than the one shown.
            if (e.ProductId == Product.Id)
            {
                IsAvailableLocally = true;
                Product.PercentageDownloadProgress = 1;
                NewIsBusy = false;

                // A download that no read tap started is saved as an offline copy. The next block
                // handles the read case; the two conditions cannot both hold, because this block
                // does not change the static id.
                if (_productIdToReadAfterDownload != e.ProductId)
                {
                    _messageSender.Send(new AddOffline(Product));
                    IsOffline = true;
                }

                if (_productIdToReadAfterDownload == e.ProductId)
                {
                    _productIdToReadAfterDownload = 0;
                    _messageSender.Send(new OpenBook { Product = Product });
                }
            }
        }

        private void OnReadTapExecuted()
        {
            var countryConfig = _countryConfigService.CountryConfig;

            // && binds tighter than ||, so the country setting grants access only when a config
            // exists and forbids in-app purchase. Otherwise the product can be read directly if it
            // is free, if the account subscribes, or if it is audio.
            if (Product.IsFree() || _accountProvider.CurrentAccount.IsSubscriber || countryConfig != null && !countryConfig.InAppPurchaseAllowed || IsAudio)
            {
                Utilities.StopAudioPlayerBeforeNavigation(Product);
                // Opening is refused only when there is no connection, no offline copy and no
                // local file.
                if (!IsInternetAvailable && !IsOffline && !IsAvailableLocally)
                {
                    _dialogService.ShowAlertDialog(string.Empty, TextResources.BookNotAvailableOffline, LocalizedText("OK"));
                }
                else
                {
                    // Marks that this read may start a download, so the progress handler can
                    // remember which book to open once the download finishes.
                    _isInReadMode = true;
                    _messageSender.Send(new OpenBook { Product = Product });
                }
            }
            else
            {
                if (!IsInternetAvailable)
                {
                    ShowInternetUnavailableDialog();
                }
                else
                {
                    // Android starts the subscription flow on the main thread. iOS hands the
                    // purchase over through a MessagingCenter message, and other platforms do
                    // nothing.
                    if (Device.RuntimePlatform == Device.Android)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _inAppPurchaseService.Subscribe();
                        });
                    }
                    else if (Device.RuntimePlatform == Device.iOS)
                    {
                        MessagingCenter.Instance.Send(this, "InappPurchaseMessage");
                    }
                }
            }
        }

        /// <summary>
        /// Asks for confirmation when online, then publishes OfflineDownloadStarted for the current
        /// product and user.
        /// </summary>
        private void OnSyncTapExecuted()
        {
            if (IsInternetAvailable)
            {
                _dialogService.ShowAlertDialog(
                       LocalizedText("DownloadBookPopup_Title"),
                       LocalizedText("DownloadBookPopup_Message"),
                       LocalizedText("DownloadBookPopup_Ok"),
                       () =>
                       {
                           _messageSender.Publish(new OfflineDownloadStarted { ProductId = Product.Id, UserId = _accountProvider.CurrentAccount.Id });
                       },
                       LocalizedText("DownloadBookPopup_Cancel"));
            }
            else
            {
                _dialogService.ShowAlertDialog(string.Empty, LocalizedText("NoInternetAvailable"), LocalizedText("OK"));
            }
        }

        public void ShowInternetUnavailableDialog()
        {
            _dialogService.ShowAlertDialog(string.Empty, LocalizedText("NoInternetAvailable"), LocalizedText("OK"));
        }

        private void OnFavoriteTapExecuted(Tuple<bool, Action> param)
        {
            if (IsInternetAvailable)
            {
                // Adding a favorite takes effect at once. Removing one first asks for
                // confirmation, and only the dialog's OK button clears the flag and publishes
                // FavoriteRemoved.
                if (!IsFavorite)
                {
                    _messageSender.Send(new AddFavorite(Product));
                    IsFavorite = !IsFavorite;
                }
                else
                {
                    _dialogService.ShowAlertDialog(
                        LocalizedText("RemoveFavorite_Title"),
                        string.Format(LocalizedText("RemoveFavorite_Description"), Product.Title),
                        LocalizedText("RemoveFavorite_ButtonOk"),
                        () =>
                        {
                            IsFavorite = false;
                            _messageSender.Publish(new FavoriteRemoved { UserId = _accountProvider.CurrentAccount.Id, ProductId = Product.Id });
                        },
                        LocalizedText("RemoveFavorite_ButtonCancel"));
                }
            }
            else
            {
                _dialogService.ShowAlertDialog(string.Empty, LocalizedText("NoInternetAvailable"), LocalizedText("OK"));
            }
        }

        private void OnOfflineTapExecuted(Tuple<bool, Action> param)
        {
            // Clears read mode so that a download started from here is treated as an offline save
            // rather than a read.
            _isInReadMode = false;

            if (IsInternetAvailable)
            {
                if (!IsOffline)
                {
                    _dialogService.ShowAlertDialog(
                        LocalizedText("DownloadBookPopup_Title"),
                        LocalizedText("DownloadBookPopup_Message"),
                        LocalizedText("DownloadBookPopup_Ok"),
                        async () =>
                        {
                            // After confirmation, the product right is checked through the
                            // security service before AddOffline is sent. Without the right, only
                            // an alert is shown.
                            if (!await _productSecurityService.HasRightAsync(Product.Id))
                            {
                                _dialogService.ShowAlertDialog(string.Empty, TextResources.CantAccessProduct, TextResources.OkButtonText);
                            }
                            else
                            {
                                _messageSender.Send(new AddOffline(Product));
                                IsOffline = true;
                                IsAvailableLocally = true;
                            }
                        },
                        LocalizedText("DownloadBookPopup_Cancel"));
                }
                else
                {
                    _dialogService.ShowAlertDialog(
                        title: LocalizedText("RemoveOffline_Title"),
                        message: string.Format(LocalizedText("RemoveOffline_Description"), Product.Title),
                        firstButtonText: LocalizedText("RemoveOffline_ButtonOk"),
                        firstButtonAction: () =>
                        {
                            // Removal clears both the offline and the local-availability flags
                            // after FavoriteRemoved's offline counterpart, OfflineRemoved, is
                            // published.
                            _messageSender.Publish(new OfflineRemoved { UserId = _accountProvider.CurrentAccount.Id, ProductId = Product.Id });
                            IsOffline = false;
                            IsAvailableLocally = false;
                        },
                        secondButtonText: LocalizedText("RemoveOffline_ButtonCancel"));
                }
            }
            else
            {
                _dialogService.ShowAlertDialog(string.Empty, LocalizedText("NoInternetAvailable"), LocalizedText("OK"));
            }
        }

        /// <summary>
        /// Opens another instance of this view model for the tapped suggestion, passing only its
        /// id. Errors are reported and rethrown, and busy is cleared in every case.
        /// </summary>
        private async Task OnSuggestTapExecuted(ProductModel suggestion)
        {
            try
            {
                if (IsInternetAvailable)
                {
                    var param = new ProductViewModelParameters(suggestion.Id);
                    await navigationService.Navigate<ProductViewModelParameters>(typeof(SingleProductViewModel), param);
                }
                else
                {
                    _dialogService.ShowAlertDialog(string.Empty, LocalizedText("NoInternetAvailable"), LocalizedText("OK"));
                }
            }
            catch (Exception e)
            {
                ErrorReportingUtility.Report(e);
                throw;
            }
            finally
            {
                NewIsBusy = false;
            }
        }

        public override void Prepare(ProductViewModelParameters parameter)
        {
            // A null parameter keeps whatever parameters were stored before.
            if (parameter != null)
            {
                parameters = parameter;
            }
        }

        /// <summary>
        /// Registers the four download callbacks under SelectedProductId, so it has to run after
        /// Initialize has set that id.
        /// </summary>
        private void SubscribeToProductDownloadEvents()
        {
            _productFileService.Register(SelectedProductId, new DownloadCompleted(OnDownloadCompleted));
            _productFileService.Register(SelectedProductId, new DownloadProgress(OnDownloadProgress));
            _productFileService.Register(SelectedProductId, new DownloadCanceled(OnDownloadCanceled));
            _productFileService.Register(SelectedProductId, new ErrorOccuredOnDownload(OnDownloadErrorOccured));
        }

        public override async Task Initialize()
        {
            try
            {
                // Busy stays set for the whole load, which disables every command; the finally
                // block clears it.
                NewIsBusy = true;
                IsUserSubscribed = _accountProvider.CurrentAccount.IsSubscriber;
                SelectedProductId = parameters.SelectedProductId;

                // Coming from a notification clears the two pending-notification entries in
                // SecureStorage and asks the home screen to reload its local products.
                if(parameters.IsFromNotificationScenario)
                {
                    await SecureStorage.SetAsync("PendingProductNotif", false.ToString());
                    await SecureStorage.SetAsync("PendingProductNotifModel", "");
                    _messageSender.Send(new LoadLocalHomeProducts{ MustHaveImagePushs = false });
                }
                
                SubscribeToProductDownloadEvents();

                HasInternet = IsInternetAvailable;

                if (!IsInternetAvailable)
                {
                    // Offline loading picks its source from the navigation flags. If no flag is
                    // set, no product is loaded here.
                    if (parameters.NavigateFromHome)
                        await InitForShelf(parameters);
                    else if (parameters.NavigateFromSearch)
                        await InitForSearch(parameters);
                    else if (parameters.NavigateFromLastReading || parameters.NavigateFromFavorite ||
                             parameters.NavigateFromOffline || parameters.NavigateFromSuggest)
                        await InitForStaticProductList(parameters);
                }
                else
                {
                    var product = await _productremoteService.GetProductAsync(SelectedProductId);
                    await InitProductModel(product);
                }

                if (IsInternetAvailable)
                {
                    await GetProductSuggestionsAsync(parameters.SelectedProductId);
                    // The audio size is fetched only for subscribers, from the streaming API with
                    // the account token. It is converted from bytes to megabytes and rounded to
                    // two decimals; for example, 52,428,800 bytes gives 50.
                    if (IsAudio && _accountProvider.CurrentAccount.IsSubscriber)
                    {
                        var productStreamingInfo = await _productremoteService.GetAudioBookInfoFromStreamingAPI(AudioPlayerViewModel.YsBaseUrl, SelectedProductId, _accountProvider.CurrentAccount.Token);
                            AudioSize = Math.Round(ByteToMegaBytes(productStreamingInfo.TotalSize), 2);
                    }
                }
                // Syncs the progress bar with any download already running for this product.
                SetProgressBar();

                ProductLoadedEvent?.Invoke();
            }
            catch (AccessToProductDeniedException)
            {
                AccessToProductDenied = true;
                ProductLoadedEvent?.Invoke();
            }
            catch (Exception e)
            {
                InitializationErrorOccured = true;
                ErrorReportingUtility.Report(e, "Initialize", "SingleProductViewModel", new Dictionary<string, string>
                {
                    { "ProductId", parameters.SelectedProductId.ToString() },
                    { "IsInternetAvailable", IsInternetAvailable.ToString() }
                });
                ProductLoadedEvent?.Invoke();
                throw;
            }
            finally
            {
                if (Suggestions != null) HasSuggestions = Suggestions.Any();
                NewIsBusy = false;
            }
        }

        /// <summary>
        /// When no download is running, progress resets to 0 and busy is cleared. When one is
        /// running, the current percentage is read from the file service, so a download started
        /// elsewhere still shows.
        /// </summary>
        private void SetProgressBar()
        {
            if (Product != null)
            {
                bool isDownloading = _productFileService.IsDownloading(Product.Id);
                if (!isDownloading)
                {
                    Product.PercentageDownloadProgress = 0;
                    NewIsBusy = false;
                }
                else
                {
                    Product.PercentageDownloadProgress = _productFileService.GetDownloadPercentageForProduct(Product.Id);
                }
            }
        }

        public override void ViewAppeared()
        {
            // Removing the handler before adding it keeps a single subscription, however many
            // times the view appears.
            PropertyChanged -= SingleProductViewModel_PropertyChanged;
            PropertyChanged += SingleProductViewModel_PropertyChanged;
            SetProgressBar();

            if (Product != null)
            {
                // A read that was waiting on a download is opened when the page appears again, if
                // its id is still pending.
                if (_productIdToReadAfterDownload == Product.Id)
                {
                    _productIdToReadAfterDownload = 0;
                    _messageSender.Send(new OpenBook { Product = Product });
                }
            }

            base.ViewAppeared();
        }

        private double ByteToMegaBytes(double bytes)
        {
            // Divides by 1024 twice, converting bytes to mebibytes.
            return bytes / 1024 / 1024;
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // New delegates over the same instance and methods are equal under Delegate.Equals to
            // the ones given to Register in SubscribeToProductDownloadEvents.
            _productFileService.Remove(SelectedProductId, new DownloadCompleted(OnDownloadCompleted));
            _productFileService.Remove(SelectedProductId, new DownloadProgress(OnDownloadProgress));
            _productFileService.Remove(SelectedProductId, new ErrorOccuredOnDownload(OnDownloadErrorOccured));
            _productFileService.Remove(SelectedProductId, new DownloadCanceled(OnDownloadCanceled));
            base.ViewDestroy(viewFinishing);
        }

        /// <summary>
        /// Meant to be called after ProductLoadedEvent: shows the access-denied text if that flag
        /// is set, and the generic error text otherwise.
        /// </summary>
        public void ShowErrorMessageAfterInitialization()
        {
            if (AccessToProductDenied)
            {
                _dialogService.ShowAlertDialog(string.Empty, LocalizedText("AccessToProductUnAuthorized"), LocalizedText("OK"));
            }
            else
            {
                _dialogService.ShowAlertDialog(string.Empty, LocalizedText("UnexpectedErrorOccured"), LocalizedText("OK"));
            }
        }

        public override void ViewDisappeared()
        {
            base.ViewDisappeared();
        }

        public Task NavigateBack()
        {
            return navigationService.Close(this);
        }

        /// <summary>
        /// Looks up the product by SelectedProductId in the matching cached list; the suggest path
        /// rebuilds the product from the parameters. A product not found stays null and is handled
        /// by InitProductModel.
        /// </summary>
        private async Task InitForStaticProductList(ProductViewModelParameters parameters)
        {
            ProductModel product = null;
            if (parameters.NavigateFromLastReading)
                product = lastReadingPresenter.LastReadings.Select(f => f.Product).FirstOrDefault(p => p.Id == SelectedProductId);
            else if (parameters.NavigateFromOffline)
                product = _offlinePresenter.Offlines.Select(f => f.Product).FirstOrDefault(p => p.Id == SelectedProductId);
            else if (parameters.NavigateFromFavorite)
                product = _favoritePresenter.Favorites.Select(f => f.Product).FirstOrDefault(p => p.Id == SelectedProductId);
            else if (parameters.NavigateFromSuggest)
            {
                product = parameters.DeserializeProducts();
            }
            await InitProductModel(product);
        }

        private async Task InitForSearch(ProductViewModelParameters parameters)
        {
            try
            {
                // Returns without loading anything when there is no connection.
                if (!IsInternetAvailable)
                    return;

                var product = await _productremoteService.GetProductAsync(SelectedProductId);

                await InitProductModel(product);
            }
            catch (Exception e)
            {
                // On failure the error is reported and a dialog is shown whose Retry reruns this
                // method and whose Cancel closes the page. The dialog call is not awaited, and the
                // page is then closed.
                ErrorReportingUtility.Report(e);
                _dialogService.ShowAlertDialog(LocalizedText("DownloadError_Title"), string.Empty,
                    LocalizedText("Retry"),
                    async () => await InitForSearch(parameters),
                    LocalizedText("Cancel"),
                    () => navigationService.Close(this));
                await navigationService.Close(this);
            }
        }

        private async Task InitForShelf(ProductViewModelParameters parameters)
        {
            // Finds the home shelf by SelectedShelfId, then the product inside that shelf.
            var shelfPush = _homePresenter.ShelfPushs.FirstOrDefault(s => s.Id == parameters.SelectedShelfId);
            var product = shelfPush.Products.FirstOrDefault(p => p.Id == SelectedProductId);
            await InitProductModel(product);
        }

        /// <summary>
        /// Fills every bound product field from one model. A null model is fetched remotely only
        /// when a connection is available.
        /// </summary>
        private async Task InitProductModel(ProductModel product)
        {
            if (product == null)
            {
                if (IsInternetAvailable)
                    product = await _productremoteService.GetProductAsync(SelectedProductId);
            }

            if (product.LanguagesIsoCode != null && product.LanguagesIsoCode.Any())
            {
                // Only the first language code is used. It is converted from its three-letter ISO
                // form, and the culture's DisplayName is stored in LanguageCode.
                var isoLang = product.LanguagesIsoCode.First();
                var culture = Utilities.From3LetterISOName(isoLang);
                product.LanguageCode = culture.DisplayName;
            }

            Product = product;
            FormatedReadTime = GetFormatedEstimatedReadTime(Product.EstimatedReadTime);
            // Audio status comes from the product's extensions. Favorite and offline status come
            // from whether the presenters' cached lists contain SelectedProductId.
            IsAudio = product.Extensions.HasMp3();
            IsFavorite = _favoritePresenter.Favorites.Any(p => p.Product.Id == SelectedProductId);
            IsOffline = _offlinePresenter.Offlines.Any(p => p.Product.Id == SelectedProductId);
            IsAvailableLocally = _productFileService.IsFileAvailableInLocal(Product);
            Extension = _productFileService.GetProductExtension(Product);
        }
    }
}
