/*
 * Builds the MvvmCross Android startup for the reading app: it configures image loading and then
 * fills the MvvmCross IoC container with every service, REST request, database gateway, presenter
 * and bus the shared App needs. CreateApp calls LoadDefault, which registers services in a
 * deliberate order, calls helpers for device services, REST requests and the database, and calls
 * RegisterBuses last. Most registrations are lazy (RegisterType, LazyBuildSingleton, factory
 * lambdas), so their dependencies only need to exist by first resolve. A few steps build instances
 * at once (RemoteLogging, the database objects, the buses), and those steps need everything they
 * consume to be registered above them.
 */
using System;
using System.Net.Http;
using Android.Content;
using ModernHttpClient;
using MvvmCross;
using MvvmCross.Platforms.Android.Core;
using PelriRia.MobileApp.Android.Services;
using PelriRia.MobileApp.AndroidBase.Helpers;
using PelriRia.MobileApp.AndroidBase.Services;
using PelriRia.MobileApp.AndroidBase.Tracking;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Bookmarks.Services;
using PelriRia.MobileApp.Business.Cms.Services;
using PelriRia.MobileApp.Business.Favorites.Services;
using PelriRia.MobileApp.Business.Helpers;
using PelriRia.MobileApp.Business.LicenseManagement;
using PelriRia.MobileApp.Business.LicenseManagement.Services;
using PelriRia.MobileApp.Business.LastViews.Services;
using PelriRia.MobileApp.Business.Logging;
using PelriRia.MobileApp.Business.Mocking;
using PelriRia.MobileApp.Business.Offlines.Services;
using PelriRia.MobileApp.Business.Tracking;
using PelriRia.MobileApp.Business.Tracking.Services;
using PelriRia.MobileApp.Infrastructure.Authentication;
using PelriRia.MobileApp.Infrastructure.Graphics;
using EpubDotNet.Core.Services;
using PelriRia.MobileApp.Infrastructure.LocalBookStorage;
using PelriRia.MobileApp.Business.Rights.Services;
using PelriRia.MobileApp.Business.Products.Services;
using PelriRia.MobileApp.Rights;
using PelriRia.MobileApp.Services;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.Business.Services.Concretes;
using PelriRia.MobileApp.Business.Services.Implementations;
using Context = Android.Content.Context;
using MvvmCross.IoC;
using PelriRia.MobileApp.Business.Products.Services.Concretes;
using PelriRia.Rest.MobileApp;
using PelriRia.Rest;
using PelriRia.Rest.Internal.Places;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.Infrastructure.Persistence.Data.Concretes;
using File = System.IO.File;
using EpubDotNet.Core;
using SQLite.Net.Platform.XamarinAndroid;
using PelriRia.MobileApp.EventSourcing.Monitoring;
using PelriRia.MobileApp.EventSourcing.Persistence.Concretes;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities;
using PelriRia.MobileApp.EventSourcing.Persistence;
using PelriRia.MobileApp.Business.Reporting;
using SQLite.Net;
using System.IO;
using PelriRia.MobileApp.Business.Accounts.Subscription.Concretes;
using PelriRia.MobileApp.Business.Accounts.Subscription;
using PelriRia.Rest.Internal;
using PelriRia.Rest.Internal.Accounts;
using PelriRia.Rest.Internal.Subscriptions;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities.Legacy;
using PelriRia.Rest.Cryptography;
using PelriRia.MobileApp.Helpers;
using PelriRia.MobileApp.Business.Accounts;
using System.Net;
using PelriRia.MobileApp.Business.Offlines;
using PelriRia.MobileApp.Business.LastViews;
using PelriRia.MobileApp.Business.Favorites;
using PelriRia.MobileApp.OfflinesPage.Bus;
using PelriRia.MobileApp.FavoritesPage.Bus;
using PelriRia.MobileApp.LastReadings.Bus;
using PelriRia.MobileApp.HomePage.Bus;
using PelriRia.MobileApp.Common;
using PelriRia.MobileApp.HomePage.ViewModel;
using PelriRia.MobileApp.OfflinesPage.ViewModel;
using PelriRia.MobileApp.FavoritesPage.ViewModel;
using PelriRia.MobileApp.LastReadings.ViewModel;
using PelriRia.MobileApp.HomePage;
using PelriRia.MobileApp.LastReadings;
using PelriRia.MobileApp.OfflinesPage;
using PelriRia.MobileApp.FavoritesPage;
using PelriRia.MobileApp.ReaderPage.Bus.Events;
using PelriRia.MobileApp.ReaderPage.Bus.Commands;
using PelriRia.MobileApp.Rights.Bus;
using PelriRia.Rest.Internal.Analytics;
using PelriRia.Rest.Internal.RD;
using PelriRia.Rest.Internal.Cms;
using PelriRia.MobileApp.Authentication.Bus;
using PelriRia.MobileApp.SubscriptionManagement;
using PelriRia.MobileApp.Bookmarks.Bus;
using PelriRia.MobileApp.Tracking;
using PelriRia.MobileApp.Bookmarks.Services.Concretes;
using PelriRia.MobileApp.Bookmarks.Services;
using PelriRia.MobileApp.Business.Analytics;
using PelriRia.MobileApp.Business.Tracking.Services.Concretes;
using PelriRia.MobileApp.Business.LicenseManagement.Services.Concretes;
using PelriRia.MobileApp.Services.Concretes;
using PelriRia.MobileApp.Business.Offlines.Services.Concretes;
using PelriRia.MobileApp.Business.Favorites.Services.Concretes;
using PelriRia.MobileApp.Business.LastViews.Services.Concretes;
using PelriRia.MobileApp.Business.Bookmarks.Services.Concretes;
using PelriRia.MobileApp.Business.Accounts.Services.Concretes;
using PelriRia.MobileApp.Business.Cms.Services.Concretes;
using PelriRia.MobileApp.Common.Concretes;
using PelriRia.MobileApp.HomePage.ViewModel.Concretes;
using PelriRia.MobileApp.OfflinesPage.ViewModel.Concretes;
using PelriRia.MobileApp.FavoritesPage.ViewModel.Concretes;
using PelriRia.MobileApp.LastReadings.ViewModel.Concretes;
using PCLStorage;
using System.Reflection;

namespace PelriRia.MobileApp.Android
{
    /// <summary>
    /// <see cref="https://www.mvvmcross.com/documentation/fundamentals/ioc"/>
    /// </summary>
    public partial class Setup : MvxAndroidSetup<Mobile.ViewModels.App>
    {
        /// <summary>
        /// MvvmCross calls this once during setup; the image loader is set up and the container
        /// filled before the App instance is returned, so services resolved while the App starts
        /// are already available.
        /// </summary>
        protected override MvvmCross.ViewModels.IMvxApplication CreateApp()
        {
            // One HttpClient over NativeMessageHandler is handed to FFImageLoading, so image
            // downloads go through that handler instead of the default managed one.
            var client = new HttpClient(new NativeMessageHandler());
            var config = new FFImageLoading.Config.Configuration { HttpClient = client };
            FFImageLoading.ImageService.Instance.Initialize(config);
            ServicePointManager.MaxServicePoints = 10; // 10 connections will be allowed at the same time
            // Passes the application context. LoadDefault also reads the ApplicationContext
            // property directly, which refers to the same object here.
            LoadDefault(ApplicationContext);

            return new Mobile.ViewModels.App();
        }
        private void LoadDefault(Context context)
        {
            // The analytics service is constructed at once and registered as a ready instance, so
            // every resolve of IAnalyticService returns this object.
            var firebaseService = new FirebaseServices(ApplicationContext, "UA-XXXXXXXX-X");
            Mvx.IoCProvider.RegisterSingleton<IAnalyticService>(firebaseService);
            // The same StorageDirectories instance is later passed to ConfigureDatabase, so the
            // container's IStorageDirectories and the database paths agree.
            var storageDirectories = new StorageDirectories();
            Mvx.IoCProvider.RegisterSingleton<IStorageDirectories>(storageDirectories);

            Mvx.IoCProvider.RegisterSingleton<EventSourcing.IContainer>(new AndroidIocContainer());
            Mvx.IoCProvider.RegisterSingleton<IContextManager>(new ContextManager());
            Mvx.IoCProvider.RegisterType<EventSourcing.Messaging.Services.IMessageSender, EventSourcing.Messaging.Services.Concretes.MessageSender>();
            Mvx.IoCProvider.RegisterSingleton<ITrackingService>(new TrackingService());
            // Lazy singletons are built on first resolve through IoCConstruct, so their
            // constructor arguments are resolved at that moment, not here.
            LazyBuildSingleton<EventSourcing.Monitoring.IWatchdogFactory, SilentIWatchdogFactory>();
            LazyBuildSingleton<EventSourcing.Monitoring.IMonitor, DefaultMonitor>();
            LazyBuildSingleton<Business.Reporting.ITrace, Trace>();
            LazyBuildSingleton<IThreadManager, AndroidThreadManager>();
            Mvx.IoCProvider.RegisterType<Business.Services.IZipUnpackService, ZipUnpackService>();
            Mvx.IoCProvider.RegisterType<IProductRemoteService, ProductRemoteService>();

            //// create guest if not exist
            LazyBuildSingleton<Business.Tracking.Services.IGuestTrackingIdProvider, Business.Tracking.Services.Concretes.GuestTrackingIdProvider>();

            Mvx.IoCProvider.RegisterType<Business.Tracking.ITrackingConfig, TrackingConfig>();
            Mvx.IoCProvider.RegisterType<IProductExtensions, ProductExtensions>();

            // The tracker is given its own new TrackingConfig rather than one resolved from the
            // ITrackingConfig registration above.
            var androidTracker = new AndroidMobileAppTracker(new TrackingConfig(), context);
            Mvx.IoCProvider.RegisterSingleton<Business.Tracking.Services.IMobileAppTracker>(androidTracker);

            RegisterDeviceSpecializations();

            // The request factory is registered before the two request helpers. Their factory
            // lambdas only run on resolve, so this order is not needed for those lambdas to work.
            Mvx.IoCProvider.RegisterType<IPelririaInternalRequestFactory, PelririaInternalRequestFactory>();
            RegisterInternalRequests();
            RegisterRestRequests();

            //// Trackers
            Mvx.IoCProvider.RegisterType<IGuestTrackingIdProvider, GuestTrackingIdProvider>();

            Mvx.IoCProvider.RegisterType<Business.LicenseManagement.Services.ILicenseManagementService, LicenseManagementService>();

            //// Product
            Mvx.IoCProvider.RegisterType<IProductSecurityService, ProductSecurityService>();

            Mvx.IoCProvider.RegisterType<IUserAPIInitializerService, UserAPIInitializerService>();

            // Local Book file Cleaner
            LazyBuildSingleton<BookFilesCleaner, BookFilesCleaner>();
            // local book storage service
            Mvx.IoCProvider.RegisterType<IBookReadingService, BookReadingService>();

            Mvx.IoCProvider.RegisterType<IZipUnpackService, ZipUnpackService>();

            // Opens the SQLite database, registers the data gateway and the presenters, and
            // applies data migrations. If a SQLite error happens twice, the exception propagates
            // out of CreateApp.
            ConfigureDatabase(storageDirectories);

            // OfflineBooks
            Mvx.IoCProvider.RegisterType<IProductCommentService, ProductCommentService>();
            Mvx.IoCProvider.RegisterType<IProductSuggestionService, ProductSuggestionService>();
            Mvx.IoCProvider.RegisterType<IOfflineRemoteService, OfflineRemoteService>();

            Mvx.IoCProvider.RegisterType<IFavoriteRemoteService, FavoriteRemoteService>();
            Mvx.IoCProvider.RegisterType<ILastViewRemoteService, LastViewRemoteService>();
            Mvx.IoCProvider.RegisterType<IBookmarkRemoteService, BookmarkRemoteService>();

            Mvx.IoCProvider.RegisterType<IAppRatingService, AppRatingService>();
            Mvx.IoCProvider.RegisterType<IReaderStatService, ReaderStatService>();

            Mvx.IoCProvider.RegisterType<IDisplay, AndroidBase.Services.Display>();
            Mvx.IoCProvider.RegisterType<IOsDetector, AndroidBase.Services.OsDetector>();

            Mvx.IoCProvider.RegisterType<IAccountService, AccountService>();
            Mvx.IoCProvider.RegisterType<IImageDownloadService, AndroidImageDownloadService>();
            Mvx.IoCProvider.RegisterType<IDialogService, AndroidBase.Services.DialogService>();

            Mvx.IoCProvider.RegisterType<PelriRia.Rest.Cryptography.IHMAC, YSSignatureSHA256>();

            Mvx.IoCProvider.RegisterType<IPelriRiaClientFactory, PelriRiaClientFactory>();
            // Registered lazily here, but built for real a few lines below when RemoteLogging
            // resolves it.
            LazyBuildSingleton<IAccountProvider, AccountProvider>();

            Mvx.IoCProvider.RegisterType<IProductRightsProvider, ProductRightsProvider>();

            Mvx.IoCProvider.RegisterType<IProductSearchService, ProductSearchService>();

            Mvx.IoCProvider.RegisterType<IProductFileService, ProductFileService>();

            LazyBuildSingleton<IEventSet, EventSet>();

            Mvx.IoCProvider.RegisterType<ISubscriptionManager, SubscriptionManager>();

            // Resolving IAccountProvider here constructs AccountProvider right away. Its
            // constructor dependencies must therefore be registered above this line; registrations
            // further down are not visible to it at construction time.
            Mvx.IoCProvider.RegisterSingleton<ILogger>(new RemoteLogging(Mvx.IoCProvider.Resolve<IAccountProvider>()));

            Mvx.IoCProvider.RegisterSingleton<IMockingModel>(new PelriRiaMockingModel());

            Mvx.IoCProvider.RegisterType<MobileApp.Services.IEpubReaderPageLauncher, EpubReaderPageLauncher>();

            Mvx.IoCProvider.RegisterType<ICmsService, CmsService>();
            Mvx.IoCProvider.RegisterType<ILocalizationService, LocalizationService>();

            Mvx.IoCProvider.RegisterType<Business.Services.IInAppPurchaseService, global::PelriRia.MobileApp.InAppPurchaseService>();

            Mvx.IoCProvider.RegisterType<IBookmarkService, BookmarkService>();
            Mvx.IoCProvider.RegisterType<IEpubBookmarkService, BookmarkReadiumService>();

            LazyBuildSingleton<ICountryConfigService, CountryConfigService>();

            // Buses are built eagerly, so this call stays last, after everything their
            // constructors may resolve.
            RegisterBuses();
        }

        /// <summary>
        /// Registers each REST request as a factory. The lambda's return type becomes the container
        /// key, and every resolve creates a fresh client and a fresh request.
        /// </summary>
        private static void RegisterRestRequests()
        {
            // The client factory is resolved inside the lambda, so IPelriRiaClientFactory only has
            // to be registered by the time the first request is resolved.
            Func<IPelriRiaClient> client = () =>
            {
                var factory = Mvx.IoCProvider.Resolve<IPelriRiaClientFactory>();
                // The null-forgiving operator only silences the compiler. If Create returns null,
                // the Create*Request call that follows throws a NullReferenceException when the
                // request is resolved.
                return factory.Create()!;
            };
            // The service URL is read again on every resolve, because the call sits inside the
            // lambda.
            Mvx.IoCProvider.RegisterType(() => client().CreateMobileAppRequest(Business.Helpers.Config.GetInternalServiceUrl()));
            Mvx.IoCProvider.RegisterType(() => client().CreateAccountEventRequest());
            Mvx.IoCProvider.RegisterType(() => client().CreateAccountPublisherRequest());
            Mvx.IoCProvider.RegisterType(() => client().CreateAccountRequest());
            Mvx.IoCProvider.RegisterType(() => client().CreateAccountUserTypeRequest());
            Mvx.IoCProvider.RegisterType(() => client().CreateAccountUtilRequest());
            Mvx.IoCProvider.RegisterType(() => client().CreateEmbedRequest());
            Mvx.IoCProvider.RegisterType(() => client().CreateLibraryRequest());
            Mvx.IoCProvider.RegisterType(() => client().CreateProductCommentRequest());
            Mvx.IoCProvider.RegisterType(() => client().CreateProductRequest());
            Mvx.IoCProvider.RegisterType(() => client().CreateProductSearchRequest());
            Mvx.IoCProvider.RegisterType(() => client().CreateAccountPublisherRequest());
            Mvx.IoCProvider.RegisterType(() => client().CreateProductSuggestRequest());

            // The explicit type argument keys this registration by IPlacesRequest instead of
            // whatever type CreatePlaceRequest declares as its return type.
            Mvx.IoCProvider.RegisterType<PelriRia.Rest.Internal.Places.IPlacesRequest>(() => client().CreatePlaceRequest());
            Mvx.IoCProvider.RegisterType(() => client().CreateAccountRegisterTrackingRequest());
            Mvx.IoCProvider.RegisterType(() => client().CreateAccountSubscriptionTrackingRequest());

        }

        /// <summary>
        /// Device-level services are all lazy singletons, so each Android implementation is created
        /// once on first use and then shared.
        /// </summary>
        private static void RegisterDeviceSpecializations()
        {
            LazyBuildSingleton<IDeviceSpecializations, DeviceSpecializations>();
            LazyBuildSingleton<IDevice, AndroidDevice>();

            LazyBuildSingleton<IPelriRiaDisplay, AndroidPelriRiaDisplay>();
            LazyBuildSingleton<IFileService, AndroidFileService>();
            LazyBuildSingleton<INetworkStatusService, NetworkStatusService>();
            LazyBuildSingleton<IPhoneService, PhoneService>();
            LazyBuildSingleton<Business.LicenseManagement.IPelririaHardware, PelririaHardware>();
        }

        /// <summary>
        /// Wraps MvvmCross lazy singleton registration. The container keys the entry by TInterface,
        /// and T is constructed with IoCConstruct, which injects its constructor parameters on
        /// first resolve. Using the same type for both, as BookFilesCleaner does, registers a
        /// concrete class under itself.
        /// </summary>
        public static void LazyBuildSingleton<TInterface, T>()
            where T : class, TInterface
            where TInterface : class
        {
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<TInterface>(() => Mvx.IoCProvider.IoCConstruct<T>());
        }
        /// <summary>
        /// Uses reflection to register the current value of each public property declared on T as a
        /// singleton keyed by that property's type. Properties are read once, at registration time,
        /// so later changes to the instance are not seen by the container.
        /// </summary>
        public static void RegisterMembers<T>(T instance)
        {
            var type = typeof(T);
            // With T as an interface, GetProperties returns only the properties declared on that
            // interface itself, not those inherited from its base interfaces.
            var props = type.GetProperties();
            foreach (var p in props)
            {
                var ptype = p.PropertyType;
                var pinstance = p.GetValue(instance);
                // The null-forgiving operator only suppresses the warning. A null property value
                // is passed to RegisterSingleton as is.
                Mvx.IoCProvider.RegisterSingleton(ptype, pinstance!);
            }
        }

        /// <summary>
        /// Opens the storage and database and registers the objects built on them. tryCount lets
        /// the method retry itself once after a SQLite failure.
        /// </summary>
        private static void ConfigureDatabase(IStorageDirectories storageDirectories, int tryCount = 0)
        {
            // The path is computed outside the try so the SQLite catch block can delete the same
            // file.
            var dbPath = Path.Combine(storageDirectories.AppDataFolder, "pelriria.db");
            try
            {
                // The events storage uses AppDataFolder itself, while the model data uses
                // pelriria.db inside it. Deleting pelriria.db on corruption therefore leaves the
                // events storage in place.
                var storageFactory = new EventsSqliteStorageFactory(
                 new SQLitePlatformAndroidN(),
                 storageDirectories.AppDataFolder);
                Mvx.IoCProvider.RegisterSingleton<IEventsStorageFactory>(storageFactory);

                // One connection is shared by the gateway, every migration manager the container
                // creates, and the migration run below.
                var db = new SQLiteConnection(new SQLitePlatformAndroidN(), dbPath);
                var entityRepository = new SqliteModelDataGateway(db);
                Mvx.IoCProvider.RegisterSingleton<IModelDataGateway>(entityRepository);
                // After the gateway is registered under its interface, each property exposed by
                // IModelDataGateway is also registered under its own type, so consumers can
                // resolve those members directly.
                RegisterMembers<IModelDataGateway>(entityRepository);

                // A factory registration, so each resolve builds a new migration manager, and all
                // of them wrap the same connection.
                Mvx.IoCProvider.RegisterType<ISqliteSchemaMigrationManager>(() => new SqliteSchemaMigrationManager(db));
                // Migrations run inside the try, so a SQLite error raised while migrating also
                // leads to deleting the database and retrying.
                ApplyStructureMigrations(db);


                // within the new container typing is more enforced, we need to register two separate instance to have two different singletons
                var viewModelContainer = new AppViewModels(new HomeTabPresenter(), new OfflineListPresenter(), new FavoriteListPresenter(), new LastReadingsPresenter());
                // The container and each presenter it holds are registered as separate singletons,
                // so resolving IOfflineListPresenter and reading IAppViewModels.Offlines give the
                // same object.
                Mvx.IoCProvider.RegisterSingleton<IAppViewModels>(viewModelContainer);
                Mvx.IoCProvider.RegisterSingleton<IOfflineListPresenter>(viewModelContainer.Offlines);
                Mvx.IoCProvider.RegisterSingleton<IFavoriteListPresenter>(viewModelContainer.Favorites);
                Mvx.IoCProvider.RegisterSingleton<ILastReadingsPresenter>(viewModelContainer.LastReadings);
                Mvx.IoCProvider.RegisterSingleton<IHomePresenter>(viewModelContainer.Home);
            }
            catch (SQLiteException sex)
            {
                // Every SQLite failure is reported, including the one that leads to a retry.
                ErrorReportingUtility.Report(sex);
                // Trace: the first call with tryCount 0 fails, the file is deleted, and the method
                // recurses with 1. If that call fails too, this check rethrows, so there is at
                // most one rebuild.
                if (tryCount > 0)
                    throw;

                // Only pelriria.db is removed. The events storage lives in the folder itself and
                // survives, and File.Delete does not throw when the file is already missing.
                File.Delete(dbPath);
                ConfigureDatabase(storageDirectories, tryCount + 1);
            }
            catch (Exception ex)
            {
                // Errors other than SQLite errors are reported and rethrown without deleting the
                // database.
                ErrorReportingUtility.Report(ex);
                throw;
            }

        }

        /// <summary>
        /// Builds its own migration manager on the shared connection and moves bookmark rows into
        /// reading-status entities through BookmarkTransformer. It is called on every start, after
        /// the gateway is registered.
        /// </summary>
        private static void ApplyStructureMigrations(SQLiteConnection db)
        {
            var migrationManager = new SqliteSchemaMigrationManager(db);

            migrationManager.MigrateData<BookmarkEntity, BookReadingStatusEntity>(new BookmarkTransformer(), true);

        }

        private static void RegisterBuses()
        {
            // Each bus is constructed now, not lazily, and registered under its concrete class, so
            // consumers must request the concrete bus type and its constructor dependencies must
            // already be registered.
            Mvx.IoCProvider.RegisterSingleton<OfflinesEventsBus>(Mvx.IoCProvider.IoCConstruct<OfflinesEventsBus>());
            Mvx.IoCProvider.RegisterSingleton<FavoritesEventsBus>(Mvx.IoCProvider.IoCConstruct<FavoritesEventsBus>());
            Mvx.IoCProvider.RegisterSingleton<ReaderEventsBus>(Mvx.IoCProvider.IoCConstruct<ReaderEventsBus>());

            Mvx.IoCProvider.RegisterSingleton<OfflinesCommandBus>(Mvx.IoCProvider.IoCConstruct<OfflinesCommandBus>());
            Mvx.IoCProvider.RegisterSingleton<FavoritesCommandBus>(Mvx.IoCProvider.IoCConstruct<FavoritesCommandBus>());
            Mvx.IoCProvider.RegisterSingleton<LastReadingsCommandBus>(Mvx.IoCProvider.IoCConstruct<LastReadingsCommandBus>());
            Mvx.IoCProvider.RegisterSingleton<LastReadingsEventBus>(Mvx.IoCProvider.IoCConstruct<LastReadingsEventBus>());
            Mvx.IoCProvider.RegisterSingleton<HomeCommandBus>(Mvx.IoCProvider.IoCConstruct<HomeCommandBus>());
            Mvx.IoCProvider.RegisterSingleton<ReaderCommandsBus>(Mvx.IoCProvider.IoCConstruct<ReaderCommandsBus>());
            Mvx.IoCProvider.RegisterSingleton<ProductRightsCommandBus>(Mvx.IoCProvider.IoCConstruct<ProductRightsCommandBus>());
            Mvx.IoCProvider.RegisterSingleton<AuthenticationEventsBus>(Mvx.IoCProvider.IoCConstruct<AuthenticationEventsBus>());
            Mvx.IoCProvider.RegisterSingleton<SubscriptionManagementBus>(Mvx.IoCProvider.IoCConstruct<SubscriptionManagementBus>());
            Mvx.IoCProvider.RegisterSingleton<TrackingEventBus>(Mvx.IoCProvider.IoCConstruct<TrackingEventBus>());
            Mvx.IoCProvider.RegisterSingleton<BookmarkCommandBus>(Mvx.IoCProvider.IoCConstruct<BookmarkCommandBus>());
            Mvx.IoCProvider.RegisterSingleton<BookmarkEventsBus>(Mvx.IoCProvider.IoCConstruct<BookmarkEventsBus>());
        }
    }
}
