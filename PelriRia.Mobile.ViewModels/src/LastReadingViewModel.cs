/*
 * Backs the last-readings list. Prepare asks for the locally stored last readings, and each row's
 * taps become messages that open a book, start or remove an offline copy, add or remove a
 * favorite, or navigate. Opening a book is linked to its later download completion through
 * _productSelected and the static _shouldReadBookAfterDownload flag. ReadTapExecuted sets that
 * flag and OnDownloadCompleted clears it. Offline download requests check connectivity and the
 * user's rights through a security service built in the constructor. Downloads and every removal
 * ask for confirmation in a dialog before any message goes out; adding a favorite does not.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using Xamarin.Forms;
using PelriRia.MobileApp.Business.Accounts;
using PelriRia.MobileApp.Business.LastViews.Commands;
using PelriRia.MobileApp.Business.Favorites.Commands;
using PelriRia.MobileApp.Business.Favorites.Events;
using PelriRia.MobileApp.Business.Offlines.Commands;
using PelriRia.MobileApp.Business.Offlines.Events;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.MobileApp.LastReadings.ViewModel;
using PelriRia.MobileApp.Shared;
using PelriRia.MobileApp.LastReadings.Bus;
using PelriRia.MobileApp.OfflinesPage.ViewModel;
using PelriRia.Mobile.ViewModels.Parameters;
using PelriRia.Mobile.ViewModels.Resources;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Reader.Commands;
using PelriRia.MobileApp.Business.Rights.Services;
using PelriRia.MobileApp.Business.Products.Services;
using PelriRia.MobileApp.Business.Products.Services.Concretes;
using PelriRia.Rest;
using PelriRia.MobileApp.Services;

namespace PelriRia.Mobile.ViewModels
{
    public class LastReadingViewModel : BaseViewModel
    {
        #region Properties

        public ILastReadingsPresenter Presenter => presenter;

        public IMvxCommand NoLastReadingCommand { get; private set; }

        public IMvxCommand NoConnectionRefreshCommand { get; private set; }

        public IMvxCommand ReadTapCommand { get; private set; }

        public IMvxCommand SyncTapCommand { get; private set; }

        public IMvxCommand FavoriteTapCommand { get; private set; }

        public IMvxCommand OfflineTapCommand { get; private set; }

        public IMvxCommand ProductTapCommand { get; private set; }

        public IMvxCommand ShowHomeCommand { get; private set; }

        public IMvxCommand ShowOfflineCommand { get; private set; }

        #endregion Properties

        #region Fields

        private readonly IAccountProvider accountProvider;
        private readonly ILastReadingsPresenter presenter;
        private readonly IMessageSender messageSender;

        private readonly IDialogService _dialogService;

        /// <summary>
        /// Static, so a pending open-after-download is shared by every instance of this view model,
        /// while _productSelected belongs to the instance that set it.
        /// </summary>
        private static bool _shouldReadBookAfterDownload = false;
        private ProductModel _productSelected;
        private IProductFileService _productFileService;
        private IProductExtensions _productExtentions;
        private IProductRightsProvider _rightsProvider;

        private IProductSecurityService _productSecurityService;

        /// <summary>
        /// Read only in ReadTapExecuted, to tell whether the tapped product is already in the
        /// offline list.
        /// </summary>
        IOfflineListPresenter _offlinePresenter;
        #endregion
        #region Constructor

        /// <summary>
        /// The security service is built here from the account provider, productRequest and a new
        /// CryptographyService, and productRequest is used for nothing else. Row taps take a
        /// ProductListViewModel, while favorite and offline taps take a (row, add flag, callback)
        /// tuple.
        /// </summary>
        public LastReadingViewModel(
            IMvxNavigationService navigationService,
            ILastReadingsPresenter presenter,
            IMessageSender messageSender,
            IAccountProvider accountProvider,
            IDialogService dialogService,
            IProductFileService prodFileService,
            IProductExtensions productExtentions,
            IProductRightsProvider rightsProvider,
            IOfflineListPresenter offlineListPresenter,
            IProductRequest productRequest)
            : base(navigationService)
        {

            this._offlinePresenter = offlineListPresenter;
            _productSecurityService = new ProductSecurityService(accountProvider, productRequest, new CryptographyService());
            this._productExtentions = productExtentions;
            this._rightsProvider = rightsProvider;
            this._productFileService = prodFileService;
            this.accountProvider = accountProvider;
            this.presenter = presenter;
            this.messageSender = messageSender;
            this._dialogService = dialogService;


            ReadTapCommand = new MvxCommand<ProductListViewModel>(ReadTapExecuted);
            SyncTapCommand = new MvxCommand<ProductListViewModel>(SyncTapExecuted);
            FavoriteTapCommand = new MvxCommand<Tuple<ProductListViewModel, bool, Action>>(FavoriteTapExecuted);
            OfflineTapCommand = new MvxCommand<Tuple<ProductListViewModel, bool, Action>>(OfflineTapExecuted);
            ProductTapCommand = new MvxCommand<ProductListViewModel>(ProductTapExecuted);
            ShowHomeCommand = new MvxCommand(ShowHomeExecuted);
            ShowOfflineCommand = new MvxCommand(ShowOfflineExecuted);
            NoConnectionRefreshCommand = new MvxCommand(ExecuteNoConnectionRefreshCommand);
            NoLastReadingCommand = new MvxCommand(ExecuteNoLastReadingCommand);
        }

        #endregion Constructor

        #region Overrides

        /// <summary>
        /// The local load is sent from a thread-pool task, so Prepare returns without waiting for
        /// the message to be handled.
        /// </summary>
        public override void Prepare()
        {
            base.Prepare();

            Task.Run(() =>
            {
                messageSender.Send(new LoadLocalLastReadings());
            });
        }

        #endregion Overrides

        #region Tap Events

        private void ReadTapExecuted(ProductListViewModel product)
        {
            // The audio player is stopped before any check, so it stops even when the offline
            // alert below then cancels the open.
            Utilities.StopAudioPlayerBeforeNavigation(product.Product);

            var isBookInOfflinePresenter = _offlinePresenter.Offlines.Any(p => p.Product.Id == product.Product.Id);
            var isBookFileAvailableInLocal = _productFileService.IsFileAvailableInLocal(product.Product);
            // Without a connection, the book can open only if it is in the offline list or its
            // file is already on the device. For example, offline with neither, the alert shows
            // and nothing is registered or sent.
            if (!IsInternetAvailable && !isBookInOfflinePresenter && !isBookFileAvailableInLocal)
            {
                _dialogService.ShowAlertDialog(string.Empty, TextResources.BookNotAvailableOffline, LocalizedText("OK"), null);
                return;
            }

            this._productSelected = product.Product;
            // The flag and callback are set before OpenBook is sent. A download completion for
            // this product id that reaches OnDownloadCompleted then re-sends OpenBook for the
            // selected product.
            _shouldReadBookAfterDownload = true;
            _productFileService.Register(_productSelected.Id, new DownloadCompleted(OnDownloadCompleted));

            messageSender.Send(new OpenBook
            {
                Product = product.Product,
            });
        }

        /// <summary>
        /// Acts only on the first completion after a read tap. The flag is cleared before sending,
        /// so later completions send nothing until another read tap sets it again.
        /// </summary>
        private void OnDownloadCompleted(object sender, DownloadCompletedEventArgs e)
        {
            if (_shouldReadBookAfterDownload)
            {
                _shouldReadBookAfterDownload = false;
                messageSender.Send(new OpenBook
                {
                    Product = _productSelected,
                });
            }
        }

        /// <summary>
        /// Connectivity is checked when the user confirms, not when the dialog opens. With no
        /// connection the confirmation ends in a second alert, and cancelling runs nothing.
        /// </summary>
        private void SyncTapExecuted(ProductListViewModel product)
        {
            _dialogService.ShowAlertDialog(
                LocalizedText("DownloadBookPopup_Title"),
                LocalizedText("DownloadBookPopup_Message"),
                LocalizedText("DownloadBookPopup_Ok"),
                async () =>
            {
                if (IsInternetAvailable)
                {
                    var hasAccessToProduct = await _productSecurityService.HasRightAsync(product.Product.Id);
                    // Without access an alert is shown and no download-started message is
                    // published.
                    if (!hasAccessToProduct)
                    {
                        _dialogService.ShowAlertDialog(string.Empty, TextResources.CantAccessProduct, TextResources.OkButtonText, null);
                        return;
                    }

                    // Published with the product id and the current user's id, rather than sent as
                    // a command like AddOffline.
                    messageSender.Publish(new OfflineDownloadStarted
                    {
                        ProductId = product.Product.Id,
                        UserId = accountProvider.CurrentAccount.Id,
                    });
                }
                else
                {
                    _dialogService.ShowAlertDialog(string.Empty, LocalizedText("NoInternetAvailable"), LocalizedText("OK"), null);
                }
            },
                LocalizedText("DownloadBookPopup_Cancel"),
                null);
        }

        /// <summary>
        /// Item2 chooses the action: true adds the book to offlines, false removes it. Item3, the
        /// row's callback, runs only after the user confirms and, for an add, only after the rights
        /// check passes.
        /// </summary>
        private void OfflineTapExecuted(Tuple<ProductListViewModel, bool, Action> param)
        {
            if (param.Item2)
            {
                // Unlike SyncTapExecuted, connectivity is checked before the dialog opens, so a
                // user without a connection sees only the no-internet alert.
                if (IsInternetAvailable)
                {
                    _dialogService.ShowAlertDialog(LocalizedText("DownloadBookPopup_Title"), LocalizedText("DownloadBookPopup_Message"), LocalizedText("DownloadBookPopup_Ok"),
                                                                                                      async () =>
                                                                                                        {
                                                                                                            var hasAccessToProduct = await _productSecurityService.HasRightAsync(param.Item1.Product.Id);
                                                                                                            if (!hasAccessToProduct)
                                                                                                            {
                                                                                                                _dialogService.ShowAlertDialog(string.Empty, TextResources.CantAccessProduct, TextResources.OkButtonText, null);
                                                                                                                return;
                                                                                                            }
                                                                                                            // Adds go out through Send as an AddOffline command
                                                                                                            // carrying the product. Removals below go through
                                                                                                            // Publish as OfflineRemoved with the user and
                                                                                                            // product ids.
                                                                                                            messageSender.Send(new AddOffline(param.Item1.Product));
                                                                                                            param.Item3?.Invoke();
                                                                                                        },
                                                                                                            LocalizedText("DownloadBookPopup_Cancel"),
                                                                                                            null);
                }
                else
                {
                    _dialogService.ShowAlertDialog(string.Empty, LocalizedText("NoInternetAvailable"), LocalizedText("OK"), null);
                }
            }
            else
            {
                // Removal needs no connection; the product title fills the placeholder in the
                // localized description.
                _dialogService.ShowAlertDialog(LocalizedText("RemoveOffline_Title"),
                                string.Format(LocalizedText("RemoveOffline_Description"), param.Item1.Product.Title),
                                LocalizedText("RemoveOffline_ButtonOk"),
                                () =>
                                {
                                    messageSender.Publish(new OfflineRemoved
                                    {
                                        UserId = accountProvider.CurrentAccount.Id,
                                        ProductId = param.Item1.Product.Id,
                                    });

                                    param.Item3?.Invoke();
                                },
                                LocalizedText("RemoveOffline_ButtonCancel"),
                                null);
            }
        }

        /// <summary>
        /// Adding a favorite needs no confirmation and invokes the callback at once. Removal asks
        /// first and invokes the callback only on confirmation.
        /// </summary>
        private void FavoriteTapExecuted(Tuple<ProductListViewModel, bool, Action> param)
        {
            if (param.Item2)
            {
                // Sent as an AddFavorite command carrying the whole product, while removal below
                // publishes FavoriteRemoved with only the user and product ids.
                messageSender.Send(new AddFavorite(param.Item1.Product));
                param.Item3?.Invoke();
            }
            else
            {
                _dialogService.ShowAlertDialog(LocalizedText("RemoveFavorite_Title"),
                                                string.Format(LocalizedText("RemoveFavorite_Description"), param.Item1.Product.Title),
                                                LocalizedText("RemoveFavorite_ButtonOk"),
                                                () =>
                {
                    messageSender.Publish(new FavoriteRemoved
                    {
                        UserId = accountProvider.CurrentAccount.Id,
                        ProductId = param.Item1.Product.Id,
                    });
                    param.Item3?.Invoke();
                },
                                                LocalizedText("RemoveFavorite_ButtonCancel"),
                                                null);
            }
        }

        private void ProductTapExecuted(ProductListViewModel product)
        {

            // NavigateFromLastReading marks where the product page was opened from, as
            // HomeViewModel sets NavigateFromHome.
            var param = new ProductViewModelParameters(product.Product.Id);
            param.NavigateFromLastReading = true;

            _navigationService.Navigate<ProductViewModelParameters>(typeof(SingleProductViewModel), param);
        }

        private void ShowHomeExecuted()
        {
            _navigationService.Navigate<HomeViewModel>();
        }

        private void ShowOfflineExecuted()
        {
            _navigationService.Navigate<OfflineViewModel>();
        }

        /// <summary>
        /// Retry from the no-connection state loads last readings from the remote source, whereas
        /// Prepare loads local ones.
        /// </summary>
        private void ExecuteNoConnectionRefreshCommand()
        {
            messageSender.Send(new LoadRemoteLastReadings());
        }

        /// <summary>
        /// With no last readings, the empty-state action opens the explorer without parameters.
        /// </summary>
        private void ExecuteNoLastReadingCommand()
        {
            _navigationService.Navigate<ExplorerViewModel>();
        }

        #endregion Tap Events
    }
}
