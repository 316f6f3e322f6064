/*
 * Drives the favorites list screen. Each tap command receives a list item, or an item plus an
 * add/remove flag and an optional callback. Depending on the command, it checks connectivity,
 * local availability or the product right, then sends or publishes a message or navigates. Prepare
 * starts loading local favorites on a background task, and the no-connection refresh asks for
 * remote ones. Reading a book sends OpenBook at once and also registers a download callback that,
 * while a static flag is set, sends OpenBook again for the last selected product. Every removal
 * and the offline add go through a confirmation dialog first.
 */
using System;
using System.Threading.Tasks;
using System.Linq;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using PelriRia.MobileApp;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Services;
using PelriRia.MobileApp.Business.Products.Services;
using PelriRia.MobileApp.Business.Rights.Services;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.MobileApp.OfflinesPage.ViewModel;
using PelriRia.MobileApp.FavoritesPage.ViewModel;
using PelriRia.MobileApp.Business.Offlines.Commands;
using PelriRia.MobileApp.Business.Offlines.Events;
using PelriRia.MobileApp.Business.Favorites.Commands;
using PelriRia.MobileApp.Business.Favorites.Events;
using PelriRia.MobileApp.Shared;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.Business.Reader.Commands;
using PelriRia.MobileApp.Catalog;

namespace PelriRia.Mobile.ViewModels
{
    public class FavoriteViewModel : BaseViewModel
    {
        private readonly IAccountProvider accountProvider;
        private readonly IMessageSender _messageSender;
        private readonly IFavoriteListPresenter presenter;
        private readonly IDialogService dialogService;

        /// <summary>
        /// Static, so one value is shared by every FavoriteViewModel instance. It is set by
        /// ReadTapExecuted and cleared by OnDownloadCompleted the first time a registered download
        /// finishes, so only one completion opens a book after each read tap.
        /// </summary>
        private static bool _shouldReadBookAfterDownload;
        /// <summary>
        /// Holds the product from the last read tap or product tap. OnDownloadCompleted opens this
        /// one, whichever tap set it.
        /// </summary>
        private ProductModel _productSelected;

        private IProductFileService _productFileService;
        private IProductExtensions _productExtentions;
        private IProductRightsProvider _rightsProvider;
        private readonly IProductSecurityService _productSecurityService;

        private readonly IOfflineListPresenter _offlineListPresenter;

        public FavoriteViewModel(IMvxNavigationService navigationService, IProductFileService productFileService, IFavoriteListPresenter presenter, IMessageSender messageSender,
            IAccountProvider accountProvider, IDialogService dialogService, IProductExtensions productExtentions,
            IProductRightsProvider rightsProvider, IOfflineListPresenter offlineListPresenter, PelriRia.Rest.IProductRequest productRequest) : base(navigationService)
        {
            _offlineListPresenter = offlineListPresenter;
            // The security service is built here rather than injected, from the account provider,
            // the product request and a new CryptographyService. Only the HasRightAsync checks in
            // the sync and offline commands use it.
            _productSecurityService = new PelriRia.MobileApp.Business.Products.Services.Concretes.ProductSecurityService(accountProvider, productRequest, new PelriRia.MobileApp.Business.Products.Services.Concretes.CryptographyService());
            _productExtentions = productExtentions;
            _rightsProvider = rightsProvider;
            this.accountProvider = accountProvider;
            this.presenter = presenter;
            _messageSender = messageSender;
            this.dialogService = dialogService;
            _productFileService = productFileService;

            ReadTapCommand = new MvxCommand<ProductListViewModel>(ReadTapExecuted);
            SyncTapCommand = new MvxCommand<ProductListViewModel>(SyncTapExecuted);
            // The tuple commands carry the list item, a flag that selects add (true) or remove
            // (false), and an optional callback. The callback runs only after the add or removal
            // message has gone out.
            OfflineTapCommand = new MvxCommand<Tuple<ProductListViewModel, bool, Action>>(OfflineTapExecuted);
            FavoriteTapCommand = new MvxCommand<Tuple<ProductListViewModel, bool, Action>>(FavoriteTapExecuted);
            ProductTapCommand = new MvxCommand<ProductListViewModel>(ProductTapExecuted);
            NoConnectionRefreshCommand = new MvxCommand(ExecuteNoConnectionRefreshCommand);
            NoFavoriteCommand = new MvxCommand(ExecuteNoFavoriteCommand);
        }

        /// <summary>
        /// This callback is registered per product id in ReadTapExecuted. The flag is cleared
        /// before sending, so a later completion does nothing until another read tap sets it again.
        /// </summary>
        private void OnDownloadCompleted(object sender, DownloadCompletedEventArgs e)
        {
            if (_shouldReadBookAfterDownload)
            {
                _shouldReadBookAfterDownload = false;
                _messageSender.Send(new OpenBook { Product = _productSelected });
            }
        }

        public IFavoriteListPresenter Presenter
        {
            get { return presenter; }
        }

        public IMvxCommand NoFavoriteCommand { get; private set; }

        public IMvxCommand NoConnectionRefreshCommand { get; private set; }

        public IMvxCommand ReadTapCommand { get; private set; }

        public IMvxCommand SyncTapCommand { get; private set; }

        public IMvxCommand OfflineTapCommand { get; private set; }

        public IMvxCommand FavoriteTapCommand { get; private set; }

        public IMvxCommand ProductTapCommand { get; private set; }

        public override void Prepare()
        {
            base.Prepare();
            // The load request runs on a thread-pool task that is not awaited. Prepare therefore
            // returns before LoadLocalFavorites is sent, and a failure inside the task is not
            // observed here.
            Task.Run(() =>
            {
                _messageSender.Send(
                    new LoadLocalFavorites());
            });
        }

        private void ReadTapExecuted(ProductListViewModel product)
        {
            Utilities.StopAudioPlayerBeforeNavigation(product.Product);

            // Reading is blocked only when all three sources fail: no internet, not in the offline
            // list, and no local file. Example: offline, not in the list, but with the file on the
            // device makes the condition false, so the book is opened.
            bool isBookAvailableInOffline = _offlineListPresenter.Offlines.Any(p => p.Product.Id == product.Product.Id);
            bool isFileAvailable = _productFileService.IsFileAvailableInLocal(product.Product);
            if (!IsInternetAvailable && !isBookAvailableInOffline && !isFileAvailable)
            {
                dialogService.ShowAlertDialog(string.Empty, Resources.TextResources.BookNotAvailableOffline, LocalizedText("OK"), null);
                return;
            }

            Utilities.StopAudioPlayerBeforeNavigation(product.Product);
            // The selection and flag are set and the callback registered before OpenBook is sent,
            // so a completion arriving afterwards already finds them.
            _productSelected = product.Product;
            _shouldReadBookAfterDownload = true;
            _productFileService.Register(_productSelected.Id, new DownloadCompleted(OnDownloadCompleted));
            // OpenBook is sent straight away. If a download registered above then completes while
            // the flag is still set, OnDownloadCompleted sends OpenBook a second time.
            _messageSender.Send(new OpenBook { Product = product.Product });
        }

        private void SyncTapExecuted(ProductListViewModel product)
        {
            // Nothing happens until the download dialog is confirmed. The confirm callback checks
            // connectivity, then the product right, and only then publishes the download start
            // with the product id and the current account id.
            dialogService.ShowAlertDialog(
                LocalizedText("DownloadBookPopup_Title"),
                LocalizedText("DownloadBookPopup_Message"),
                LocalizedText("DownloadBookPopup_Ok"),
                async () =>
                {
                    if (IsInternetAvailable)
                    {
                        // The right is checked only when online. A false result shows the
                        // access-denied alert and publishes nothing.
                        var isRightValid = await _productSecurityService.HasRightAsync(product.Product.Id);

                        if (!isRightValid)
                        {
                            dialogService.ShowAlertDialog(string.Empty, Resources.TextResources.CantAccessProduct, Resources.TextResources.OkButtonText, null);
                        }
                        else
                        {
                            _messageSender.Publish(new OfflineDownloadStarted
                            {
                                ProductId = product.Product.Id,
                                UserId = accountProvider.CurrentAccount.Id
                            });
                        }
                    }
                    else
                    {
                        dialogService.ShowAlertDialog(string.Empty, LocalizedText("NoInternetAvailable"), LocalizedText("OK"), null);
                    }
                },
                LocalizedText("DownloadBookPopup_Cancel"),
                null);
        }

        private void OfflineTapExecuted(Tuple<ProductListViewModel, bool, Action> param)
        {
            // Item2 true asks for the product to be kept offline, false for it to be removed.
            if (param.Item2)
            {
                dialogService.ShowAlertDialog(
                    LocalizedText("DownloadBookPopup_Title"),
                    LocalizedText("DownloadBookPopup_Message"),
                    LocalizedText("DownloadBookPopup_Ok"),
                    async () =>
                    {
                        if (IsInternetAvailable)
                        {
                            var isRightValid = await _productSecurityService.HasRightAsync(param.Item1.Product.Id);

                            if (!isRightValid)
                            {
                                dialogService.ShowAlertDialog(string.Empty, Resources.TextResources.CantAccessProduct, Resources.TextResources.OkButtonText, null);
                            }
                            else
                            {
                                // The caller's callback runs only after a passed right check and
                                // the AddOffline send. It does not run when the dialog is
                                // cancelled or the device is offline.
                                _messageSender.Send(new AddOffline(param.Item1.Product));
                                param.Item3?.Invoke();
                            }
                        }
                        else
                        {
                            dialogService.ShowAlertDialog(string.Empty, LocalizedText("NoInternetAvailable"), LocalizedText("OK"), null);
                        }
                    },
                    LocalizedText("DownloadBookPopup_Cancel"),
                    null);
            }
            else
            {
                // Removal needs no connection or right check, only confirmation. The product title
                // fills the first placeholder of the localized description.
                dialogService.ShowAlertDialog(
                    LocalizedText("RemoveOffline_Title"),
                    string.Format(LocalizedText("RemoveOffline_Description"), param.Item1.Product.Title),
                    LocalizedText("RemoveOffline_ButtonOk"),
                    () =>
                    {
                        _messageSender.Publish(new OfflineRemoved { UserId = accountProvider.CurrentAccount.Id, ProductId = param.Item1.Product.Id });
                        param.Item3?.Invoke();
                    },
                    LocalizedText("RemoveOffline_ButtonCancel"),
                    null);
            }
        }

        private void FavoriteTapExecuted(Tuple<ProductListViewModel, bool, Action> param)
        {
            // Adding a favorite is immediate, with no dialog, connectivity check or right check.
            // Only removal asks for confirmation.
            if (param.Item2)
            {
                _messageSender.Send(new AddFavorite(param.Item1.Product));
                param.Item3?.Invoke();
            }
            else
            {
                dialogService.ShowAlertDialog(
                    LocalizedText("RemoveFavorite_Title"),
                    string.Format(LocalizedText("RemoveFavorite_Description"), param.Item1.Product.Title),
                    LocalizedText("RemoveFavorite_ButtonOk"),
                    () =>
                    {
                        // The removal is published with the current account id and product id, and
                        // the callback runs after that.
                        _messageSender.Publish(new FavoriteRemoved
                        {
                            UserId = accountProvider.CurrentAccount.Id,
                            ProductId = param.Item1.Product.Id
                        });
                        param.Item3?.Invoke();
                    },
                    LocalizedText("RemoveFavorite_ButtonCancel"),
                    null);
            }
        }

        private void ProductTapExecuted(ProductListViewModel product)
        {
            var vmParameters = new Parameters.ProductViewModelParameters(product.Product.Id, null, null, false);
            vmParameters.NavigateFromFavorite = true;
            // Setting _productSelected here also changes which product OnDownloadCompleted would
            // open if its flag is still set.
            _productSelected = product.Product;
            _navigationService.Navigate<SingleProductViewModel, Parameters.ProductViewModelParameters>(vmParameters);
        }

        private void ExecuteNoConnectionRefreshCommand()
        {
            // Asks for remote favorites, whereas Prepare asks for the local ones.
            _messageSender.Send(new LoadRemoteFavorites());
        }

        private void ExecuteNoFavoriteCommand()
        {
            _navigationService.Navigate<ExplorerViewModel>();
        }
    }
}
