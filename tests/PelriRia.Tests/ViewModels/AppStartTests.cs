/*
 * Starts the app through AppStart with a fake for each service it and its first view models
 * resolve from the Mvx IoC container, and a presenter that records shown view models instead of
 * displaying them. The fake account provider answers every member with a default value, which the
 * test treats as no account signed in. The test expects exactly one view model,
 * AuthenticationViewModel, to be shown, and the country config service to receive Initialize and
 * then Synchronize and nothing else.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Logging;
using MvvmCross.Navigation;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using PelriRia.Mobile.ViewModels;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Products.Services;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.MobileApp.FavoritesPage.ViewModel;
using PelriRia.MobileApp.HomePage.ViewModel;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.LastReadings.ViewModel;
using PelriRia.MobileApp.OfflinesPage.ViewModel;
using PelriRia.MobileApp.Services;
using Xunit;

namespace PelriRia.Tests.ViewModels
{
    /// <summary>
    /// In the "Mvx" collection, not "Phone", so the assembly's orderer runs it after the started
    /// app's tests.
    /// </summary>
    [Collection("Mvx")]
    public class AppStartTests
    {
        /// <summary>
        /// Records each request's view model instance rather than showing a view; Close always
        /// reports false.
        /// </summary>
        private class Presenter : IMvxViewPresenter
        {
            public List<IMvxViewModel> Shown { get; } = new List<IMvxViewModel>();

            public void Show(MvxViewModelInstanceRequest request) => Shown.Add(request.ViewModelInstance);

            public bool Close(IMvxViewModel viewModel) => false;
        }

        [Fact]
        public async Task WithNoAccountSignedInItSynchronizesTheCountrySettingsAndOpensAuthentication()
        {
            Texts.Register("en");
            var presenter = new Presenter();
            var countryConfig = Fake.Of<ICountryConfigService>();
            var ioc = Mvx.IoCProvider;
            // The registrations come before IoCConstruct, which resolves AppStart's dependencies
            // from the container at construction.
            ioc.RegisterSingleton<IMvxViewPresenter>(presenter);
            ioc.RegisterSingleton<IMvxViewDispatcher>(new MvxViewDispatcher());
            ioc.RegisterSingleton<IMvxNavigationService>(new MvxNavigationService());
            ioc.RegisterSingleton<IMvxApplication>(new App());
            ioc.RegisterSingleton(Fake.Of<IMvxLogProvider>());
            ioc.RegisterSingleton(Fake.Of<IAccountProvider>());
            // Kept in a variable so its recorded calls can be read after Start.
            ioc.RegisterSingleton(countryConfig);
            ioc.RegisterSingleton(Fake.Of<IModelDataGateway>());
            ioc.RegisterSingleton(Fake.Of<IFileService>());
            ioc.RegisterSingleton(Fake.Of<IProductFileService>());
            ioc.RegisterSingleton(Fake.Of<IAccountService>());
            ioc.RegisterSingleton(Fake.Of<IMessageSender>());
            ioc.RegisterSingleton(Fake.Of<IOsDetector>());
            ioc.RegisterSingleton(Fake.Of<IDialogService>());
            ioc.RegisterSingleton(Fake.Of<IHomePresenter>());
            ioc.RegisterSingleton(Fake.Of<ILastReadingsPresenter>());
            ioc.RegisterSingleton(Fake.Of<IFavoriteListPresenter>());
            ioc.RegisterSingleton(Fake.Of<IOfflineListPresenter>());

            await ioc.IoCConstruct<AppStart>().Start();

            // Assert.Single fails unless exactly one view model was shown, so a second navigation
            // would fail the test.
            Assert.IsType<AuthenticationViewModel>(Assert.Single(presenter.Shown));
            // Calls keeps names in call order, so this checks both the order and that no other
            // member was called.
            Assert.Equal(new[] { "Initialize", "Synchronize" }, Fake.CallsOf(countryConfig));
        }
    }
}
