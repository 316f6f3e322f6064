/*
 * Drives the offline-books screen. Prepare asks, on a worker thread, for the locally stored
 * offline list, which the presenter exposes to the view. Tap commands carry a
 * ProductListViewModel, or a tuple of that item, an add-or-remove flag and a callback. They turn
 * into sent OpenBook, AddOffline and AddFavorite messages or published OfflineDownloadStarted,
 * OfflineRemoved and FavoriteRemoved events. Syncing and adding an offline copy ask for
 * confirmation and then need internet and a right checked by the product security service.
 * Removals also ask first, and the tuple's callback runs only after the user confirms.
 */
using MvvmCross.Commands;
using MvvmCross.Navigation;
using System;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Favorites.Commands;
using PelriRia.MobileApp.Business.Favorites.Events;
using PelriRia.MobileApp.Business.Offlines.Commands;
using PelriRia.MobileApp.Business.Offlines.Events;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.Business.Products.Services;
using PelriRia.MobileApp.Business.Reader.Commands;
using PelriRia.MobileApp.Business.Rights.Services;
using PelriRia.MobileApp.Catalog;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.MobileApp.OfflinesPage.ViewModel;
using PelriRia.MobileApp.Shared;
using PelriRia.Mobile.ViewModels.Parameters;
using PelriRia.Mobile.ViewModels.Resources;
using PelriRia.MobileApp.Services;
using PelriRia.Rest;

namespace PelriRia.Mobile.ViewModels
{
    public class OfflineViewModel : BaseViewModel
    {
        private readonly IAccountProvider accountProvider;
        private readonly IMessageSender messageSender;
        private readonly IOfflineListPresenter presenter;
        private readonly IDialogService dialogService;

        /// <summary>
        /// Static, so the flag is shared by every OfflineViewModel instance; a read tap sets it and
        /// the first DownloadCompleted callback that sees it clears it.
        /// </summary>
        private static bool _shouldReadBookAfterDownload;
        /// <summary>
        /// Holds the product of the latest read tap; OnDownloadCompleted opens this product rather
        /// than one taken from the event args.
        /// </summary>
        private ProductModel _productSelected;

        private IProductFileService _productFileService;
        private IProductExtensions _productExtentions;
        private IProductRightsProvider _rightsProvider;
        private IProductSecurityService _productSecurityService;

        public OfflineViewModel(IMvxNavigationService navigationService, IOfflineListPresenter presenter, IProductFileService productFileService,
            IMessageSender messageSender, IAccountProvider accountProvider, IDialogService dialogService, IProductExtensions productExtentions, IProductRightsProvider rightsProvider, IProductRequest productRequest) : base(navigationService)
        {
            // The security service is built here with its own CryptographyService instead of being
            // injected; productRequest is used only for this service.
            _productSecurityService = new MobileApp.Business.Products.Services.Concretes.ProductSecurityService(accountProvider, productRequest, new MobileApp.Business.Products.Services.Concretes.CryptographyService());
            _productExtentions = productExtentions;
            _rightsProvider = rightsProvider;
            _productFileService = productFileService;
            this.accountProvider = accountProvider;
            this.presenter = presenter;
            this.messageSender = messageSender;
            this.dialogService = dialogService;

            ReadTapCommand = new MvxCommand<ProductListViewModel>(ReadTapExecuted);
            SyncTapCommand = new MvxCommand<ProductListViewModel>(SyncTapExecuted);
            FavoriteTapCommand = new MvxCommand<Tuple<ProductListViewModel, bool, Action>>(FavoriteTapExecuted);
            OfflineTapCommand = new MvxCommand<Tuple<ProductListViewModel, bool, Action>>(OfflineTapExecuted);
            ProductTapCommand = new MvxCommand<ProductListViewModel>(ProductTapExecuted);
            ShowHomeCommand = new MvxCommand(ShowHomeExecuted);
            ShowLastReadingCommand = new MvxCommand(ShowLastReadingExecuted);

            NoConnectionRefreshCommand = new MvxCommand(ExecuteNoConnectionRefreshCommand);
            NoOfflineCommand = new MvxCommand(ExecuteNoOfflineCommand);
        }

        public IOfflineListPresenter Presenter => presenter;

        public IMvxCommand NoOfflineCommand { get; private set; }
        public IMvxCommand NoConnectionRefreshCommand { get; private set; }
        public IMvxCommand ReadTapCommand { get; private set; }
        public IMvxCommand SyncTapCommand { get; private set; }
        public IMvxCommand FavoriteTapCommand { get; private set; }
        public IMvxCommand OfflineTapCommand { get; private set; }
        public IMvxCommand ProductTapCommand { get; private set; }
        public IMvxCommand ShowHomeCommand { get; private set; }
        public IMvxCommand ShowLastReadingCommand { get; private set; }

        public override void Prepare()
        {
            base.Prepare();

            // Task.Run sends LoadLocalOfflines on a thread-pool thread, so Prepare returns without
            // waiting for the list to load.
            System.Threading.Tasks.Task.Run(() =>
            {
                messageSender.Send(new LoadLocalOfflines());
            });
        }

        private void ReadTapExecuted(ProductListViewModel product)
        {
            // Audio playback is stopped before the book is opened.
            Utilities.StopAudioPlayerBeforeNavigation(product.Product);
            _productSelected = product.Product;
            _shouldReadBookAfterDownload = true;

            // The completion handler is registered before OpenBook is sent, so a download
            // finishing afterwards reaches OnDownloadCompleted, which then sends OpenBook again
            // for _productSelected.
            _productFileService.Register(_productSelected.Id, new DownloadCompleted(OnDownloadCompleted));

            messageSender.Send(new OpenBook() { Product = product.Product });
        }

        private void OnDownloadCompleted(object sender, DownloadCompletedEventArgs e)
        {
            // Only the first completion after a read tap acts: for example, after one tap and two
            // completions, the first sends OpenBook and clears the flag, and the second does
            // nothing.
            if (_shouldReadBookAfterDownload)
            {
                _shouldReadBookAfterDownload = false;

                messageSender.Send(new OpenBook() { Product = _productSelected });
            }
        }

        private void SyncTapExecuted(ProductListViewModel product)
        {
            dialogService.ShowAlertDialog(
                LocalizedText("DownloadBookPopup_Title"),
                LocalizedText("DownloadBookPopup_Message"),
                LocalizedText("DownloadBookPopup_Ok"),
                async () =>
                {
                    // Internet is checked only after the user confirms, whereas OfflineTapExecuted
                    // checks it before showing the dialog.
                    if (IsInternetAvailable)
                    {
                        // Without a right for the product, only an alert is shown and no download
                        // event is published.
                        var hasRight = await _productSecurityService.HasRightAsync(product.Product.Id);
                        if (!hasRight)
                        {
                            dialogService.ShowAlertDialog(string.Empty,
                                TextResources.CantAccessProduct,
                                TextResources.OkButtonText);
                            return;
                        }

                        // A sync is published as an OfflineDownloadStarted event for the current
                        // account, while adding an offline copy is sent as an AddOffline command.
                        messageSender.Publish(new OfflineDownloadStarted
                        {
                            ProductId = product.Product.Id,
                            UserId = accountProvider.CurrentAccount.Id
                        });
                    }
                    else
                    {
                        dialogService.ShowAlertDialog(string.Empty,
                        LocalizedText("NoInternetAvailable"),
                        LocalizedText("OK"));
                    }
                },
                LocalizedText("DownloadBookPopup_Cancel"));
        }

        private void OfflineTapExecuted(Tuple<ProductListViewModel, bool, Action> param)
        {
            // Item2 true means add an offline copy and false means remove it; Item3 is an optional
            // callback, run only after the action is confirmed and, for adding, after the right
            // check passes.
            if (param.Item2)
            {
                if (IsInternetAvailable)
                {
                    dialogService.ShowAlertDialog(
                    LocalizedText("DownloadBookPopup_Title"),
                    LocalizedText("DownloadBookPopup_Message"),
                    LocalizedText("DownloadBookPopup_Ok"),
                    async () =>
                    {
                        var hasRight = await _productSecurityService.HasRightAsync(param.Item1.Product.Id);
                        if (!hasRight)
                        {
                            dialogService.ShowAlertDialog(string.Empty,
                                TextResources.CantAccessProduct,
                                TextResources.OkButtonText);
                            return;
                        }

                        // The AddOffline command is sent only after the user has confirmed and the
                        // right check has passed.
                        messageSender.Send(new AddOffline(param.Item1.Product));

                        param.Item3?.Invoke();
                    },
                    LocalizedText("DownloadBookPopup_Cancel"));
                }
                else
                {
                    dialogService.ShowAlertDialog(string.Empty,
                    LocalizedText("NoInternetAvailable"),
                    LocalizedText("OK"));
                }
            }
            else
            {
                dialogService.ShowAlertDialog(
                LocalizedText("RemoveOffline_Title"),
                String.Format(LocalizedText("RemoveOffline_Description"), param.Item1.Product.Title),
                LocalizedText("RemoveOffline_ButtonOk"),
                () =>
                {
                    // Removal is published as an OfflineRemoved event for the current account and
                    // product.
                    messageSender.Publish(new OfflineRemoved() { UserId = accountProvider.CurrentAccount.Id, ProductId = param.Item1.Product.Id });

                    param.Item3?.Invoke();
                },
                LocalizedText("RemoveOffline_ButtonCancel"));
            }
        }

        private void FavoriteTapExecuted(Tuple<ProductListViewModel, bool, Action> param)
        {
            // Adding a favourite needs no confirmation and runs the callback immediately; only
            // removal asks first.
            if (param.Item2)
            {
                messageSender.Send(new AddFavorite(param.Item1.Product));

                param.Item3?.Invoke();
            }
            else
            {
                dialogService.ShowAlertDialog(
                LocalizedText("RemoveFavorite_Title"),
                String.Format(LocalizedText("RemoveFavorite_Description"), param.Item1.Product.Title),
                LocalizedText("RemoveFavorite_ButtonOk"),
                () =>
                {
                    messageSender.Publish(new FavoriteRemoved() { UserId = accountProvider.CurrentAccount.Id, ProductId = param.Item1.Product.Id });

                    param.Item3?.Invoke();
                },
                LocalizedText("RemoveFavorite_ButtonCancel"));
            }
        }

        private void ProductTapExecuted(ProductListViewModel product)
        {
            // Navigate to single product page
            var params_ = new ProductViewModelParameters(product.Product.Id, null, null, false);
            // Set after construction to mark the navigation as coming from the offline list.
            params_.NavigateFromOffline = true;
            _navigationService.Navigate<ProductViewModelParameters>(typeof(SingleProductViewModel), params_);
        }

        private void ShowHomeExecuted()
        {
            _navigationService.Navigate<HomeViewModel>();
        }

        private void ShowLastReadingExecuted()
        {
            _navigationService.Navigate<LastReadingViewModel>();
        }

        private void ExecuteNoConnectionRefreshCommand()
        {
            // The no-connection retry loads the remote offline list, whereas Prepare loads only
            // the local one.
            messageSender.Send(new LoadRemoteOfflines());
        }

        private void ExecuteNoOfflineCommand()
        {
            // From the empty-list state, this command opens the explorer.
            _navigationService.Navigate<ExplorerViewModel>();
        }
    }
}
