using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using PelriRia.MobileApp;
using PelriRia.MobileApp.Business.Accounts;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Accounts.Subscription.Concretes;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.MobileApp.Services;
using PelriRia.Rest;
using Xunit;

namespace PelriRia.Tests.AndroidBase
{
    public class InAppPurchaseServiceTests : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string baseUrl;

        public InAppPurchaseServiceTests()
        {
            // Binding to port 0 makes the system choose a free port. The probe is stopped so that
            // the HttpListener can take the same port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            // HttpListener prefixes must end with "/", and the same string is given to the REST
            // request as its base URL.
            baseUrl = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
            probe.Stop();
            listener.Prefixes.Add(baseUrl);
            listener.Start();
        }

        public void Dispose() => listener.Close();

        /// <summary>
        /// Commands and events go into one list, so the single Empty check covers both kinds of
        /// message.
        /// </summary>
        private class Sender : IMessageSender
        {
            public readonly List<object> Sent = new List<object>();

            public void Send<T>(T command) where T : BusCommand => Sent.Add(command);

            public void Publish<T>(T @event) where T : Event, new() => Sent.Add(@event);
        }

        /// <summary>
        /// Each alert kind records its title, and the two prompt dialogs throw
        /// NotSupportedException. Any dialog call therefore either shows up in Alerts or fails the
        /// test.
        /// </summary>
        private class Dialogs : IDialogService
        {
            public readonly List<string> Alerts = new List<string>();

            public void ShowAlertDialog(string title, string message, string firstButtonText, Action firstButtonAction = null, string secondButtonText = null, Action secondButtonAction = null) => Alerts.Add(title);

            public void ShowAppRatingDialog(string title, string message, string acceptButtonText, Action onAppRatingAccept, string laterButtonText, Action onAppRatingLater, string neverButtonText, Action onAppRatingNever) => Alerts.Add(title);

            public void ShowCustomUnsubscribedDialogForAndroid(CountryConfigPopupModel popupModel) => Alerts.Add(popupModel.Title);

            public Task<string> ShowTextPromptDialog(string title, string description, string placeHolder, string okButtonText, string cancelButtonText, Action cancelButtonAction) => throw new NotSupportedException();

            public Task<string> ShowSingleChoiceActionSheetDialog(string title, List<string> choices, string cancelButtonText, Action cancelButtonAction = null) => throw new NotSupportedException();
        }

        /// <summary>
        /// The account is authenticated, not a guest, and has id 3 with token "tok-3", the same
        /// token given to the subscription request below.
        /// </summary>
        private class Accounts : IAccountProvider
        {
            public void EnableGuestMode() { }

            public void DisableGuestMode() { }

            public bool IsAuthenticated => true;

            public bool IsGuestUser => false;

            public CurrentAccountModel CurrentAccount { get; set; } = new CurrentAccountModel { Id = 3, Token = "tok-3" };

            public void LogOut() { }
        }

        [Fact]
        public async Task SubscribeWithTheStoreStandInBuysNothing()
        {
            var sender = new Sender();
            var dialogs = new Dialogs();
            var accounts = new Accounts();
            var request = new InAppSubscriptionRequest(baseUrl, new PelriRiaClient(baseUrl).ClientFactory, "tok-3");
            var service = new InAppPurchaseService(sender, request, dialogs, accounts);
            // Listening starts before Subscribe, so any request made during the call is caught.
            var serverHeard = listener.GetContextAsync();

            var subscribed = await service.Subscribe();

            Assert.False(subscribed);
            // WhenAny returns whichever task ends first. If it is the delay, the server heard
            // nothing within 300 ms.
            Assert.NotSame(serverHeard, await Task.WhenAny(serverHeard, Task.Delay(300)));
            Assert.Empty(sender.Sent);
            Assert.Empty(dialogs.Alerts);
            Assert.False(accounts.CurrentAccount.IsSubscriber);
        }
    }
}
