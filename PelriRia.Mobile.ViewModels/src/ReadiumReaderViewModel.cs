/*
 * Drives the EPUB reader screen and its reading statistics. Prepare relies on ProductId and
 * FilePath already being set, for instance by Init from the navigation parameters. It then loads
 * the user settings, the auto bookmark and the user bookmarks for the current account, works out
 * the book's install directory and file stem, starts a reading-stats session and announces the
 * opened book. While reading, the view reports each page turn through OnPageTurned to the same
 * stats service. Leaving the screen runs the base back behaviour and then tries to show an
 * app-rating prompt.
 */
using MvvmCross.Commands;
using System;
using System.Collections.Generic;

using System.Threading.Tasks;

namespace PelriRia.Mobile.ViewModels
{
    using MobileApp.Business.Accounts.Services;
    using MobileApp.Business.Bookmarks;
    using MobileApp.Business.Products;
    using MobileApp.Business.Products.Services;
    using MobileApp.Business.Reader.Events;
    using MobileApp.Business.Services;
    using MobileApp.Business.Settings;
    using MobileApp.EventSourcing.Messaging.Services;
    using MobileApp.Infrastructure.Persistence.Data;
    using MvvmCross.ViewModels;
    using MvvmCross.Navigation;
    using MobileApp.Services;
    using System.IO;

    public class ReadiumReaderViewModel : BaseViewModel
    {
        private readonly IModelDataGateway dataGateway;
        private readonly IStorageDirectories storageDirectories;
        private readonly IAccountProvider accountProvider;
        private readonly IReaderStatService readerStatService;
        private readonly IMessageSender messageSender;
        private readonly IAppRatingService appRatingService;
        private IProductFileService _productFileService;
        private readonly IDialogService _dialogService;

        /// <summary>
        /// Same instance that Prepare starts a session on and that OnPageTurned feeds, exposed for
        /// the view.
        /// </summary>
        public IReaderStatService ReaderStatService => readerStatService;

        public int ProductId { get; set; }

        public string FilePath { get; set; }

        public string Password { get; set; }

        public UserSettingsModel UserSettings { get; private set; }

        /// <summary>
        /// Set in Prepare from the repository's auto bookmark for this product and the current
        /// account; it may be null if the repository finds none.
        /// </summary>
        public BookmarkModel InitialStatusModel { get; private set; }

        public IEnumerable<BookmarkModel> Bookmarks { get; private set; }

        //Absolute local directory of the installed books
        public string BaseDirectory { get; private set; }

        //File name without extension (e.g. MYBOOK => for MYBOOK.EPUB)
        public string EpubName { get; private set; }

        public ReadiumReaderViewModel(IMvxNavigationService navigationService, IModelDataGateway dataGateway, IStorageDirectories storageDirectories, IAccountProvider accountProvider, IMessageSender messageSender, IReaderStatService readerStatService, IAppRatingService appRatingService, IDialogService dialogService, IProductFileService productFileService) : base(navigationService)
        {         
            this.dataGateway = dataGateway;
            this.storageDirectories = storageDirectories;
            this.accountProvider = accountProvider;
            this.readerStatService = readerStatService;
            this.messageSender = messageSender;
            this.appRatingService = appRatingService;
            _productFileService = productFileService;          
            _dialogService = dialogService;
        }

        public override void Prepare()
        {            
            base.Prepare();

            UserSettings = dataGateway.UserSettings.GetCurrentSettings();
            
            // Both lookups and the directory below read CurrentAccount.Id, so Prepare needs a
            // signed-in account or it throws a NullReferenceException.
            InitialStatusModel = dataGateway.BookmarkRepository.GetAutoBookmark(ProductId, accountProvider.CurrentAccount.Id);
            Bookmarks = dataGateway.BookmarkRepository.GetUserBookmarksByProductIdAndUserId(ProductId, accountProvider.CurrentAccount.Id);
           
            BaseDirectory = storageDirectories.GetBookInstallDirectory(accountProvider.CurrentAccount.Id);
            // Drops the directory and the last extension, so "/books/MYBOOK.EPUB" gives "MYBOOK";
            // a null FilePath gives null.
            EpubName = Path.GetFileNameWithoutExtension(FilePath);

            // The stats session is started before BookOpened is published, so listeners reacting
            // to the event see reading already under way.
            ReaderStatService.StartReading(ProductId, ProductExtension.Epub);

            // notify listeners that the book is opened
            messageSender.Publish(new BookOpened { ProductId = ProductId });
        }

        /// <summary>
        /// Only shows a localized alert; it neither closes the reader nor changes any state.
        /// </summary>
        public void ShowErrorMessageAfterInitialization()
        {
            _dialogService.ShowAlertDialog(
                LocalizedText("OfflineFirstTimeDisplayErrorTitle"),
                LocalizedText("OfflineFirstTimeDisplayErrorDescription"),
                LocalizedText("ReadiumParser_ErrorButton"));
        }

        public Task NavigateBack()
        {            
            return _navigationService.Close(this);
        }

        /// <summary>
        /// Packs the view's position values into one stats record, stamped with the local time of
        /// the call.
        /// </summary>
        public void OnPageTurned(double pagePosition, double percent, double pageSize, string contentCFI, string idRef)
        {
            ReaderStatService.PageChanged(new MobileApp.Business.Models.ReaderStatsDataModel
            {
                PagePosition = pagePosition,
                Percent = percent,
                PageSize = pageSize,
                EventDate = DateTime.Now,
                ContentCFI = contentCFI,
                IdRef = idRef
            });
        }

        /// <summary>
        /// The base back behaviour runs first; the rating prompt then runs on the thread pool and
        /// is not awaited, so back navigation never waits for it and its exceptions go unobserved
        /// here.
        /// </summary>
        protected override void ExecuteBackCommand()
        {
            base.ExecuteBackCommand();
            var t = Task.Run(async () =>
            {
                await appRatingService.TryShowAppRatingPopup(
                          LocalizedGeneralText("AppRating_Title"),
                          LocalizedGeneralText("AppRating_Message"),
                          LocalizedGeneralText("AppRating_AcceptButton"),
                          LocalizedGeneralText("AppRating_LaterButton"),
                          LocalizedGeneralText("AppRating_NeverButton"));
            });
        }

        /// <summary>
        /// A null parameter leaves ProductId, FilePath and Password unchanged.
        /// </summary>
        public void Init(Parameters.ReaderViewModelParameters parameter)
        {
            if (parameter != null)
            {
                ProductId = parameter.ProductId;
                FilePath = parameter.FilePath;
                Password = parameter.Password;
            }
        }
    }
}
