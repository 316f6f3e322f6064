/*
 * Holds the state of the PDF reader screen and records reading activity. Init copies the product,
 * file path and password from the navigation parameters. Prepare must come after Init because it
 * reads Product.Id and FilePath to load the user settings, the start page from the auto bookmark
 * and the file name, and then starts the reading stats. Page turns feed the stats service, opening
 * the book publishes BookOpened, and going back may show the app-rating popup.
 */
using MvvmCross;
using MvvmCross.Navigation;
using System.Collections.Generic;
using System.IO;
using PelriRia.Mobile.ViewModels.Parameters;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Bookmarks;
using PelriRia.MobileApp.Business.Models;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.Business.Reader.Events;
using PelriRia.MobileApp.Business.Rights;
using PelriRia.MobileApp.Business.Settings;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.Services;
using System;
using System.Threading.Tasks;
using Microsoft.AppCenter.Crashes;
using Xamarin.Forms;
using PelriRia.MobileApp.Business.Tracking.Services;

namespace PelriRia.Mobile.ViewModels
{
    public class PdfReaderViewModel : BaseViewModel
    {
        private readonly IModelDataGateway dataGateway;
        private readonly IAccountProvider accountProvider;
        private readonly IReaderStatService readerStatService;
        private readonly IMessageSender messageSender;
        private readonly IAppRatingService appRatingService;

        public PdfReaderViewModel(IMvxNavigationService navigationService, IModelDataGateway dataGateway,
            IAccountProvider accountProvider, IMessageSender messageSender, IReaderStatService readerStatService,
            IAppRatingService appRatingService)
            : base(navigationService)
        {
            this.dataGateway = dataGateway;
            this.accountProvider = accountProvider;
            this.messageSender = messageSender;
            this.readerStatService = readerStatService;
            this.appRatingService = appRatingService;

            // The tracker is resolved from the IoC container rather than injected, and each
            // construction records one OpenPdfBook action.
            var tracker = Mvx.IoCProvider.Resolve<IMobileAppTracker>();
            tracker.MeasureAction("OpenPdfBook");
        }

        public IReaderStatService ReaderStatService => readerStatService;
        public ProductModel Product { get; set; }
        public string FilePath { get; set; }
        public string Password { get; set; }
        public UserSettingsModel UserSettings { get; private set; }
        public double StartPositionInBook { get; private set; }
        public string EpubName { get; private set; }
        public IEnumerable<BookmarkModel> Bookmarks { get; set; }

        public void Init(ReaderViewModelParameters parameters)
        {
            // Null parameters leave Product, FilePath and Password unchanged, but Prepare needs
            // Product to be set.
            if (parameters != null)
            {
                Product = parameters.DeserializeProduct();
                FilePath = parameters.FilePath;
                Password = parameters.Password;
            }
        }

        public override void Prepare()
        {
            base.Prepare();

            UserSettings = dataGateway.UserSettings.GetCurrentSettings();

            // The start position is page 0 unless an auto bookmark exists for this product and
            // account, in which case its page number is used.
            StartPositionInBook = 0;
            var auto = dataGateway.BookmarkRepository.GetAutoBookmark(Product.Id, accountProvider.CurrentAccount.Id);
            if (auto != null)
                StartPositionInBook = auto.PageNumber;

            // For a FilePath ending in abc.pdf, this gives abc.
            EpubName = Path.GetFileNameWithoutExtension(FilePath);

            ReaderStatService.StartReading(Product.Id, ProductExtension.Pdf);
        }

        public void OnBookOpened()
        {
            messageSender.Publish(new BookOpened() { ProductId = Product.Id });
        }

        public void OnPageTurned(double pagePosition, double percent, double pageSize)
        {
            // The page position is also used, as text, for IdRef, and the event time is local
            // time.
            readerStatService.PageChanged(new ReaderStatsDataModel { PagePosition = pagePosition, Percent = percent, PageSize = pageSize, EventDate = DateTime.Now, IdRef = pagePosition.ToString() });
        }

        protected override void ExecuteBackCommand()
        {
            base.ExecuteBackCommand();
            // The rating popup runs on a thread-pool task after the base back handling, and the
            // task is not awaited.
            Task.Run(() => appRatingService.TryShowAppRatingPopup(LocalizedGeneralText("AppRating_Title"), LocalizedGeneralText("AppRating_Message"), LocalizedGeneralText("AppRating_AcceptButton"), LocalizedGeneralText("AppRating_LaterButton"), LocalizedGeneralText("AppRating_NeverButton")));
        }
    }
}
