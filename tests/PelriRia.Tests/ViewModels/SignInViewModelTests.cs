/*
 * Runs SignInViewModel's sign-in command with a whitespace-only email and expects the error state
 * with the French mandatory-email message. Every service is a fake from the Mvx container; the
 * test checks that the account, analytics and message services receive no call, so validation
 * stops the command before any of them is reached.
 */
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Logging;
using MvvmCross.Navigation;
using PelriRia.Mobile.ViewModels;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Analytics;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.MobileApp.Services;
using ReactiveUI;
using Xunit;

namespace PelriRia.Tests.ViewModels
{
    [Collection("Mvx")]
    public class SignInViewModelTests
    {
        [Fact]
        public async Task SignInWithoutEmailShowsTheLocalizedMandatoryErrorAndCallsNoService()
        {
            Texts.Register("fr");
            var accountService = Fake.Of<IAccountService>();
            var analytics = Fake.Of<IAnalyticService>();
            var sender = Fake.Of<IMessageSender>();
            var ioc = Mvx.IoCProvider;
            ioc.RegisterSingleton(Fake.Of<IMvxNavigationService>());
            ioc.RegisterSingleton(Fake.Of<IMvxLogProvider>());
            ioc.RegisterSingleton(Fake.Of<IAccountProvider>());
            ioc.RegisterSingleton(accountService);
            // The only fake given an answer: its IsNetworkAvailable returns a completed true task,
            // so a network check, if made, sees a connection.
            ioc.RegisterSingleton(Fake.Of<INetworkStatusService>(new Dictionary<string, object> { ["IsNetworkAvailable"] = Task.FromResult(true) }));
            ioc.RegisterSingleton(sender);
            ioc.RegisterSingleton(Fake.Of<IDialogService>());
            ioc.RegisterSingleton(analytics);
            var viewModel = ioc.IoCConstruct<SignInViewModel>();
            // A single space, not empty: the asserted error shows that whitespace-only counts as
            // no email.
            viewModel.Email = " ";
            viewModel.Password = "secret";

            // Awaiting the observable from Execute waits for the command to complete.
            await ((ReactiveCommand<Unit, Unit>)viewModel.SignInCommand).Execute();

            Assert.True(viewModel.IsOnError);
            // Comes from the "fr" resources registered at the start.
            Assert.Equal("L'adresse e-mail est obligatoire.", viewModel.ErrorMessage);
            Assert.Empty(Fake.CallsOf(accountService));
            Assert.Empty(Fake.CallsOf(analytics));
            Assert.Empty(Fake.CallsOf(sender));
        }
    }
}
