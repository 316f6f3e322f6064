/*
 * Drives the signed-in app through its media: the free PDF opening in its reader, a push
 * notification whose tap opens a product and is reported to the API, and the free audiobook played
 * streamed, then downloaded and offline, then resumed from a saved bookmark. Each test uses the
 * one StartedApp shared by the Phone collection and ends with SignOut, so the next test starts on
 * the authentication screen. The nested ApiRequests listener records each request the in-process
 * API answers while it is alive, so a test can check which endpoints were called and how often; it
 * sees only requests made after it is created.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Android.App;
using Android.Device;
using MediaManager;
using Microsoft.AspNetCore.Http;
using MvvmCross;
using MvvmCross.Platforms.Android.Views;
using PelriRia.Mobile.ViewModels;
using PelriRia.Mobile.ViewModels.Helpers;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Products.Services;
using Xunit;

namespace PelriRia.Tests.Start
{
    /// <summary>
    /// Sharing the collection keeps these tests from running in parallel with the other Phone
    /// classes, which all drive the same phone.
    /// </summary>
    [Collection("Phone")]
    public class MediaTests
    {
        readonly StartedApp app;

        /// <summary>
        /// xUnit passes in the collection fixture, the same instance for every class in the
        /// collection.
        /// </summary>
        public MediaTests(StartedApp app)
        {
            this.app = app;
        }

        [Fact]
        public void TheFreePdfOpensInThePdfReaderWithItsPageCountAfterOneDownload()
        {
            // A second sign-in leaves two main screens in the stack: the download message still starts one download.
            app.SignIn();
            app.SignOut();
            app.SignIn();
            // Created only after the second sign-in, so the sign-in requests are not counted and
            // the check below sees just the reader's requests.
            using var api = new ApiRequests();
            var phone = app.Phone;
            // The #n indexes are zero-based, as in the other tests: this is the second shelf's
            // second book.
            phone.Execute("tap homeRecyclerView#1/shelfPushRecyclerView#1/shelfPushImageContainer");
            Assert.Contains("Label \"A Plain Paper\"", app.Screen("activity SingleProductView"));

            phone.Execute("tap BasePage/Header/ReadButton");
            // The renderer's licence is refused by its stand-in; the reader opens the document all the same, as the code does.
            var reader = app.Screen("activity PdfReaderView (PdfReaderViewModel)");
            Assert.Contains("readProgressSeekBar SeekBar [0/1]", reader);
            Assert.Contains("percentText TextView \"0%\"", reader);
            // Assert.Single with a predicate fails on zero and on two matching requests, so this
            // proves one download despite the two main screens in the stack.
            Assert.Single(api.Answered, r => r.StartsWith("GET /downloads/"));

            // Two backs leave the reader and the product page, so SignOut finds the main screen's
            // menu.
            phone.Execute("back");
            phone.Execute("back");
            app.SignOut();
        }

        [Fact]
        public void APushMessageShowsANotificationWhoseTapOpensTheProductOnceAndIsReportedToTheApi()
        {
            // Created before sign-in, but the exact-text Single check below still counts only the
            // tap report.
            using var api = new ApiRequests();
            app.SignIn();
            var phone = app.Phone;
            // Away from the main screen, the tap starts a new main screen, which opens the product.
            phone.Execute("tap homeRecyclerView#1/shelfPushRecyclerView#2/shelfPushImageContainer");
            // Waiting for the product page makes the push arrive while the main screen is not on
            // top.
            app.Screen("activity SingleProductView");
            var shown = phone.Execute("push {\"title\": \"A new paper\", \"body\": \"Read it now\", \"data\": {\"NotifId\": \"31\", "
                + "\"NotificationType\": \"ActionInData\", \"ActionInData\": \"OpenProductPage\", \"ProductId\": \"3\"}}");
            // Groups[1].Value is empty when the output has no matching line, which the NotEmpty
            // check turns into a failure.
            var id = Regex.Match(shown, @"notification#(\d+): A new paper \| Read it now").Groups[1].Value;
            Assert.NotEmpty(id);

            phone.Execute("tap notification#" + id);
            // The tile opened the audiobook (the same tile opens it in the audiobook test), so
            // seeing this title proves the notification opened product 3.
            Assert.Contains("Label \"A Plain Paper\"", app.Screen("activity SingleProductView"));
            // Single with an item needs exactly one equal entry: a second report or a status other
            // than 200 fails.
            Assert.Single(api.Answered, "POST /v1/pushNotifications/notificationTapped 200");

            // Back on the main screen that the tap started, the notification is not handled again.
            phone.Execute("back");
            // Had the notification been handled again, a product page would be on top and the wait
            // in Screen would fail.
            Assert.StartsWith("activity MainActivity", app.Screen("activity MainActivity"));
            app.SignOut();
        }

        [Fact]
        public void TheFreeAudiobookStreamsFromTheApiAndOnceDownloadedPlaysOfflineFromItsUnpackedChaptersResumingInTheSavedOne()
        {
            using var api = new ApiRequests();
            app.SignIn();
            var phone = app.Phone;
            phone.Execute("tap homeRecyclerView#1/shelfPushRecyclerView#2/shelfPushImageContainer");
            app.Screen("activity SingleProductView");
            phone.Execute("tap BasePage/Header/ReadButton");

            var player = app.Screen("activity NativeFormsAudioPlayerView (AudioPlayerViewModel)");
            Assert.Contains("Label \"Three Short Chapters\"", player);
            // Both requests must be in the queue before the download, so the first play comes from
            // the stream.
            Assert.Contains("GET /v2/products/4/info 200", api.Answered);
            Assert.Contains("GET /v2/products/4/documents/401/audio/stream 200", api.Answered);
            PlayedToTheEnd();
            phone.Execute("back");

            // Downloaded, then offline: the player opens the downloaded zip and plays its chapters unpacked beside it.
            phone.Execute("tap BasePage/Header/OfflineButton");
            phone.Execute("tap Download");
            var files = Mvx.IoCProvider.Resolve<IProductFileService>();
            // Polls up to about 5 s (50 × 100 ms) until the download is over and the file is
            // available locally.
            for (var i = 0; i < 50 && (files.IsDownloading(4) || !files.IsProductFileAvailableInLocal(4)); i++)
                Thread.Sleep(100);
            phone.Execute("offline");
            phone.Execute("tap BasePage/Header/ReadButton");
            app.Screen("activity NativeFormsAudioPlayerView (AudioPlayerViewModel)");
            var queue = Mvx.IoCProvider.Resolve<IMediaManager>().Queue;
            for (var i = 0; i < 50 && !queue.Any(item => item.MediaUri.StartsWith("file://")); i++)
                Thread.Sleep(100);
            // Assert.Equal on sequences checks count and order: exactly these three unpacked
            // chapters exist on disk, in chapter order; entries whose local path has no file are
            // dropped.
            Assert.Equal(new[] { "freeaudiobook1.mp3", "freeaudiobook2.mp3", "freeaudiobook3.mp3" },
                queue.Select(item => new Uri(item.MediaUri)).Where(uri => File.Exists(uri.LocalPath)).Select(uri => Path.GetFileName(uri.LocalPath)));
            PlayedToTheEnd();

            // Left half a second into the second chapter, the downloaded book reopens there.
            phone.Execute("back");
            // Product 4, the account's id, position 0.5 and chapter index 1, which is zero-based
            // like the queue's CurrentIndex checked below.
            Mvx.IoCProvider.Resolve<AudioBookmarkSaver>().UpsertBookmark(4, Mvx.IoCProvider.Resolve<IAccountProvider>().CurrentAccount.Id, 0.5m, 1);
            phone.Execute("tap BasePage/Header/ReadButton");
            app.Screen("activity NativeFormsAudioPlayerView (AudioPlayerViewModel)");
            // The test runs in the app's process, so it can read the view model of the activity on
            // top.
            var reopened = (AudioPlayerViewModel)((MvxActivity)AndroidHost.TopActivity).ViewModel;
            // CurrentIndex is read only once the view model reports the bookmark applied, or after
            // about 5 s.
            for (var i = 0; i < 50 && !reopened.BookmarkSet; i++)
                Thread.Sleep(100);
            Assert.Equal(1, queue.CurrentIndex);
            PlayedToTheEnd();

            // The shared phone is put back online before leaving, so later tests do not start
            // offline.
            phone.Execute("online");
            phone.Execute("back");
            phone.Execute("back");
            app.SignOut();
        }

        /// <summary>Waits (up to about 15 s) for the player's end-of-book message, and closes it.</summary>
        void PlayedToTheEnd()
        {
            // ScreenShowing polls up to 30 times every half second and fails if the message never
            // shows.
            app.ScreenShowing("\"You have reached the end of the audiobook.\"");
            app.Phone.Execute("tap OK");
        }




        /// <summary>The requests that the API stand-in of this process answered, as "METHOD path status".</summary>
        sealed class ApiRequests : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>, IDisposable
        {
            /// <summary>
            /// Holds the AllListeners subscription and one per matching listener; also the lock
            /// object, since listeners can be reported from other threads.
            /// </summary>
            readonly List<IDisposable> subscriptions = new List<IDisposable>();

            public ApiRequests()
            {
                // Subscribing to AllListeners reports the listeners that already exist as well as
                // ones created later, each through OnNext.
                subscriptions.Add(DiagnosticListener.AllListeners.Subscribe(this));
            }

            /// <summary>
            /// A concurrent queue, since the server's request threads add entries while the test
            /// reads them.
            /// </summary>
            public ConcurrentQueue<string> Answered { get; } = new ConcurrentQueue<string>();

            public void OnNext(DiagnosticListener listener)
            {
                if (listener.Name == "Microsoft.AspNetCore")
                    lock (subscriptions)
                        subscriptions.Add(listener.Subscribe(this));
            }

            public void OnNext(KeyValuePair<string, object> e)
            {
                // The hosting Stop event carries the finished request's HttpContext, giving
                // entries such as "GET /v2/products/4/info 200".
                if (e.Key == "Microsoft.AspNetCore.Hosting.HttpRequestIn.Stop" && e.Value is HttpContext c)
                    Answered.Enqueue($"{c.Request.Method} {c.Request.Path} {c.Response.StatusCode}");
            }

            public void Dispose()
            {
                // The lock keeps OnNext from adding a subscription while ForEach walks the list.
                lock (subscriptions)
                    subscriptions.ForEach(s => s.Dispose());
            }

            /// <summary>
            /// Completion and errors are ignored; what was recorded stays in the queue.
            /// </summary>
            public void OnCompleted() { }

            public void OnError(Exception error) { }
        }
    }
}
