using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Threading;
using Android.Device;
using Microsoft.AspNetCore.Http;
using Xunit;

namespace PelriRia.Tests.Start
{
    [Collection("Phone")]
    public class MediaTests
    {
        readonly StartedApp app;

        public MediaTests(StartedApp app)
        {
            this.app = app;
        }

        [Fact]
        public void TheFreePdfOpensInThePdfReaderWithItsPageCount()
        {
            var phone = SignIn();
            phone.Execute("tap homeRecyclerView#1/shelfPushRecyclerView#1/shelfPushImageContainer");
            Assert.Contains("Label \"A Plain Paper\"", ScreenOf(phone, "activity SingleProductView"));

            phone.Execute("tap BasePage/Header/ReadButton");
            // The renderer's licence is refused by its stand-in; the reader opens the document all the same, as the code does.
            var reader = ScreenOf(phone, "activity PdfReaderView (PdfReaderViewModel)");
            Assert.Contains("readProgressSeekBar SeekBar [0/1]", reader);
            Assert.Contains("percentText TextView \"0%\"", reader);

            phone.Execute("back");
            phone.Execute("back");
            SignOut(phone);
        }

        [Fact]
        public void APushMessageShowsANotificationWhoseTapOpensTheProductOnceAndIsReportedToTheApi()
        {
            using var api = new ApiRequests();
            var phone = SignIn();
            // Away from the main screen, the tap starts a new main screen, which opens the product.
            phone.Execute("tap homeRecyclerView#1/shelfPushRecyclerView#2/shelfPushImageContainer");
            ScreenOf(phone, "activity SingleProductView");
            var shown = phone.Execute("push {\"title\": \"A new paper\", \"body\": \"Read it now\", \"data\": {\"NotifId\": \"31\", "
                + "\"NotificationType\": \"ActionInData\", \"ActionInData\": \"OpenProductPage\", \"ProductId\": \"3\"}}");
            var id = Regex.Match(shown, @"notification#(\d+): A new paper \| Read it now").Groups[1].Value;
            Assert.NotEmpty(id);

            phone.Execute("tap notification#" + id);
            Assert.Contains("Label \"A Plain Paper\"", ScreenOf(phone, "activity SingleProductView"));
            Assert.Single(api.Answered, "POST /v1/pushNotifications/notificationTapped 200");

            // Back on the main screen that the tap started, the notification is not handled again.
            phone.Execute("back");
            Assert.StartsWith("activity MainActivity", ScreenOf(phone, "activity MainActivity"));
            SignOut(phone);
        }

        [Fact]
        public void TheFreeAudiobookStreamsFromTheApiAndPlaysToItsEnd()
        {
            using var api = new ApiRequests();
            var phone = SignIn();
            phone.Execute("tap homeRecyclerView#1/shelfPushRecyclerView#2/shelfPushImageContainer");
            ScreenOf(phone, "activity SingleProductView");
            phone.Execute("tap BasePage/Header/ReadButton");

            var player = ScreenOf(phone, "activity NativeFormsAudioPlayerView (AudioPlayerViewModel)");
            Assert.Contains("Label \"One Quiet Second\"", player);
            Assert.Contains("GET /v2/products/4/info 200", api.Answered);
            Assert.Contains("GET /v2/products/4/documents/401/audio/stream 200", api.Answered);
            phone.Execute("wait 2");
            Assert.Contains("\"You have reached the end of the audiobook.\"", phone.Execute("screen"));

            phone.Execute("tap OK");
            phone.Execute("back");
            phone.Execute("back");
            SignOut(phone);
        }

        Phone SignIn()
        {
            var phone = app.Phone;
            phone.Execute("tap signInButton");
            phone.Execute("type emailEditText reader@example.com");
            phone.Execute("type passwordEditText reader-pass-1");
            phone.Execute("done passwordEditText");
            ScreenOf(phone, "activity MainActivity");
            return phone;
        }

        static void SignOut(Phone phone)
        {
            phone.Execute("tap home");
            phone.Execute("tap fragment_ys_menu_logout");
            Assert.StartsWith("activity AuthenticationView", ScreenOf(phone, "activity AuthenticationView"));
        }

        /// <summary>The screen once it starts with the given line (or after 15 s).</summary>
        static string ScreenOf(Phone phone, string start)
        {
            var screen = phone.Execute("screen");
            for (var watch = Stopwatch.StartNew(); !screen.StartsWith(start) && watch.Elapsed < TimeSpan.FromSeconds(15); screen = phone.Execute("screen"))
                Thread.Sleep(200);
            return screen;
        }

        /// <summary>The requests that the API stand-in of this process answered, as "METHOD path status".</summary>
        sealed class ApiRequests : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>, IDisposable
        {
            readonly List<IDisposable> subscriptions = new List<IDisposable>();

            public ApiRequests()
            {
                subscriptions.Add(DiagnosticListener.AllListeners.Subscribe(this));
            }

            public ConcurrentQueue<string> Answered { get; } = new ConcurrentQueue<string>();

            public void OnNext(DiagnosticListener listener)
            {
                if (listener.Name == "Microsoft.AspNetCore")
                    lock (subscriptions)
                        subscriptions.Add(listener.Subscribe(this));
            }

            public void OnNext(KeyValuePair<string, object> e)
            {
                if (e.Key == "Microsoft.AspNetCore.Hosting.HttpRequestIn.Stop" && e.Value is HttpContext c)
                    Answered.Enqueue($"{c.Request.Method} {c.Request.Path} {c.Response.StatusCode}");
            }

            public void Dispose()
            {
                lock (subscriptions)
                    subscriptions.ForEach(s => s.Dispose());
            }

            public void OnCompleted() { }

            public void OnError(Exception error) { }
        }
    }
}
