/*
 * Wires the favourites command and events buses into the MvvmCross IoC provider once for the whole
 * class. Storage is SQLite in a temporary folder, and the remote service, analytics, account and
 * network are small in-memory classes. Each test sends a command through IMessageSender, then
 * waits on what the fakes, the database and the presenter see. Both tests share one database and
 * one presenter, so they use different product ids, 501 and 502, and look up only their own.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using PelriRia.MobileApp.Business.Accounts;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Analytics;
using PelriRia.MobileApp.Business.Bookmarks;
using PelriRia.MobileApp.Business.Favorites;
using PelriRia.MobileApp.Business.Favorites.Commands;
using PelriRia.MobileApp.Business.Favorites.Services;
using PelriRia.MobileApp.Business.Logging;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.Business.Products.Services;
using PelriRia.MobileApp.Business.Rights.Services;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.EventSourcing;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.MobileApp.EventSourcing.Messaging.Services.Concretes;
using PelriRia.MobileApp.EventSourcing.Monitoring;
using PelriRia.MobileApp.EventSourcing.Persistence;
using PelriRia.MobileApp.EventSourcing.Persistence.Concretes;
using PelriRia.MobileApp.FavoritesPage.Bus;
using PelriRia.MobileApp.FavoritesPage.ViewModel;
using PelriRia.MobileApp.FavoritesPage.ViewModel.Concretes;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.Infrastructure.Persistence.Data.Concretes;
using SQLite.Net;
using SQLite.Net.Platform.XamarinAndroid;
using Xunit;

namespace PelriRia.Tests.AppLogic
{
    /// <summary>Mvx.IoCProvider is process-wide: tests that register in it share this collection.</summary>
    [Collection("Mvx")]
    public class FavoriteBusTests : IClassFixture<FavoriteBusTests.Buses>
    {
        private readonly Buses app;

        public FavoriteBusTests(Buses app) => this.app = app;

        /// <summary>
        /// Built once: the buses stay subscribed to the static MessagingCenter, so a second set would
        /// handle every command twice.
        /// </summary>
        public class Buses : IDisposable
        {
            /// <summary>
            /// One folder holds both the events store and pelriria.db, and Dispose removes it with
            /// everything inside.
            /// </summary>
            private readonly string folder = Directory.CreateTempSubdirectory("app-tests-").FullName;
            public readonly RemoteFavorites Remote = new RemoteFavorites();
            public readonly Analytics Analytics = new Analytics();
            public readonly IModelDataGateway DataGateway;
            public readonly FavoriteListPresenter Presenter = new FavoriteListPresenter();

            public Buses()
            {
                // What PelriRia.MobileApp.Android's Setup.LoadDefault registers for the favourites buses, with the device
                // and server parts replaced by the small classes below.
                var ioc = Mvx.IoCProvider;
                ioc.RegisterSingleton<IContainer>(new MvxContainer());
                // RegisterType gives a new MessageSender on every Resolve.
                ioc.RegisterType<IMessageSender, MessageSender>();
                // The lazy registrations are only built on first resolve, from whatever the
                // container holds by then.
                ioc.LazyConstructAndRegisterSingleton<IWatchdogFactory>(() => ioc.IoCConstruct<SilentIWatchdogFactory>());
                ioc.LazyConstructAndRegisterSingleton<IMonitor>(() => ioc.IoCConstruct<DefaultMonitor>());
                ioc.RegisterSingleton<IEventsStorageFactory>(new EventsSqliteStorageFactory(new SQLitePlatformAndroidN(), folder));
                DataGateway = new SqliteModelDataGateway(new SQLiteConnection(new SQLitePlatformAndroidN(), Path.Combine(folder, "pelriria.db")));
                ioc.RegisterSingleton(DataGateway);
                ioc.RegisterSingleton<IFavoriteListPresenter>(Presenter);
                // RemoteLogging resolves the account provider while its own registration is being
                // built, so Accounts must already be registered.
                ioc.RegisterSingleton<IAccountProvider>(new Accounts());
                ioc.RegisterSingleton<ILogger>(new RemoteLogging(ioc.Resolve<IAccountProvider>()));
                ioc.RegisterSingleton<INetworkStatusService>(new Network());
                ioc.RegisterSingleton<IFavoriteRemoteService>(Remote);
                ioc.RegisterSingleton<IAnalyticService>(Analytics);
                // Wanted by the bus's other handlers (FavoriteRemoved, FavoriteDownloadStarted) only.
                ioc.RegisterSingleton(typeof(IProductFileService), null);
                ioc.RegisterSingleton(typeof(IProductRightsProvider), null);
                ioc.RegisterSingleton(typeof(IProductExtensions), null);
                // As Setup.RegisterBuses builds them.
                ioc.RegisterSingleton(ioc.IoCConstruct<FavoritesEventsBus>());
                ioc.RegisterSingleton(ioc.IoCConstruct<FavoritesCommandBus>());
            }

            public void Dispose()
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public async Task AddFavoriteStoresItLocallyAndFavoriteAddedReachesTheEventsBusHandler()
        {
            var product = new ProductModel { Id = 501, Title = "A book", Extensions = new[] { "epub" } };

            Mvx.IoCProvider.Resolve<IMessageSender>().Send(new AddFavorite(product));

            // Put completes on the first PutFavoritesAsync call. WaitAsync throws a
            // TimeoutException if that call has not come within ten seconds.
            var sent = await app.Remote.Put.Task.WaitAsync(TimeSpan.FromSeconds(10));
            Assert.Equal(501, sent.Single().ProductId);
            // Id 7 is the account held by the Accounts fake, so the remote call was made for the
            // signed-in user.
            Assert.Equal(7, app.Remote.Account.Id);
            // Single fails if product 501 was stored more than once, for example by a command
            // handled twice.
            var stored = app.DataGateway.Favorites.All().Single(f => f.Product.Id == 501);
            Assert.Equal(7, stored.UserId);
            Assert.Equal("A book", stored.Product.Title);
            Assert.Contains(app.Presenter.Favorites, f => f.Product.Id == 501);
            // The analytics event can arrive after the remote put, so this polls every 100 ms up
            // to 50 times, about five seconds, before asserting.
            for (var i = 0; i < 50 && app.Analytics.Events.IsEmpty; i++)
                await Task.Delay(100);
            // The tuple is (category, name, label), and the label carries the product id as text.
            Assert.Contains(("Product", "AddToFavorite", "501"), app.Analytics.Events);
        }

        [Fact]
        public async Task LocalFavoriteShowsItsReadingProgressAsAFraction()
        {
            var product = new ProductModel { Id = 502, Title = "Half read", Extensions = new[] { "pdf" } };
            // Product, favourite and auto bookmark are written straight into the database for user
            // 7, the fake account's id, so LoadLocalFavorites has something to read.
            app.DataGateway.Products.Update(product);
            app.DataGateway.Favorites.Insert(new FavoriteModel { UserId = 7, FavoritedDate = DateTime.Now, Product = product });
            app.DataGateway.BookmarkRepository.UpsertBookmark(new BookmarkModel { UserId = 7, ProductId = 502, Type = BookmarkType.Auto, Progress = 75m, DateUpdate = DateTime.Now });

            Mvx.IoCProvider.Resolve<IMessageSender>().Send(new LoadLocalFavorites());

            // This polls up to about five seconds, 50 times 100 ms, for the presenter to receive
            // product 502.
            for (var i = 0; i < 50 && !app.Presenter.Favorites.Any(f => f.Product.Id == 502); i++)
                await Task.Delay(100);
            // The bookmark's progress of 75 becomes 0.75, so a percentage is shown as a fraction.
            Assert.Equal(0.75, app.Presenter.Favorites.Single(f => f.Product.Id == 502).Progress);
        }

        /// <summary>IContainer as PelriRia.MobileApp.AndroidBase's AndroidIocContainer gives it: BuildUp constructs, Resolve resolves.</summary>
        private class MvxContainer : IContainer
        {
            /// <summary>
            /// BuildUp makes a fresh instance each call, while Resolve returns what is registered.
            /// </summary>
            public T BuildUp<T>() where T : class => Mvx.IoCProvider.IoCConstruct<T>();
            public T Resolve<T>() where T : class => Mvx.IoCProvider.Resolve<T>();
        }

        private class Accounts : IAccountProvider
        {
            public bool IsAuthenticated => true;
            public bool IsGuestUser => false;
            public CurrentAccountModel CurrentAccount { get; set; } = new CurrentAccountModel { Id = 7 };
            public void EnableGuestMode() { }
            public void DisableGuestMode() { }
            public void LogOut() { }
        }

        private class Network : INetworkStatusService
        {
            public Task<bool> IsNetworkAvailable() => Task.FromResult(true);
        }

        public class RemoteFavorites : IFavoriteRemoteService
        {
            public readonly TaskCompletionSource<FavoriteEvent[]> Put = new TaskCompletionSource<FavoriteEvent[]>();
            public CurrentAccountModel Account;

            /// <summary>
            /// The server side always reports no favourites, so only local data reaches the
            /// presenter.
            /// </summary>
            public Task<IEnumerable<FavoriteModel>> GetFavoritesAsync(CurrentAccountModel account) =>
                Task.FromResult(Enumerable.Empty<FavoriteModel>());

            public Task PutFavoritesAsync(CurrentAccountModel account, IEnumerable<FavoriteEvent> events)
            {
                Account = account;
                // TrySetResult keeps only the first call's events, and later calls neither throw
                // nor change the result.
                Put.TrySetResult(events.ToArray());
                return Task.CompletedTask;
            }
        }

        public class Analytics : IAnalyticService
        {
            /// <summary>
            /// Events are added from bus threads while the test reads the queue, which is why a
            /// concurrent queue is used.
            /// </summary>
            public readonly System.Collections.Concurrent.ConcurrentQueue<(string, string, string)> Events =
                new System.Collections.Concurrent.ConcurrentQueue<(string, string, string)>();

            public void SendEvent(string category, string name, string label, long value = 0) => Events.Enqueue((category, name, label));
            public void SendTiming(string category, string name, string label, long value) { }
            public void SetUserId(string userId) { }
            /// <summary>
            /// Timing returns null, so any caller that uses the returned value would fail.
            /// </summary>
            public Timing Timing(string category, string name, string label) => null;
            public void SendView(string screenName) { }
        }
    }
}
