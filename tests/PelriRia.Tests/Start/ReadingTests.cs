using System;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using MvvmCross;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using Xunit;

namespace PelriRia.Tests.Start
{
    [Collection("Phone")]
    public class ReadingTests
    {
        readonly StartedApp app;

        public ReadingTests(StartedApp app)
        {
            this.app = app;
        }

        [Fact]
        public void TheFreeEpubOpensInTheReaderAndReopensWhereItsPageTurnsStoppedButTheSubscriberBookDoesNotOpen()
        {
            var phone = app.Phone;
            app.SignIn();

            // "New books": the free EPUB (1), then the subscriber EPUB (2).
            phone.Execute("tap homeRecyclerView#0/shelfPushRecyclerView#0/shelfPushImageContainer");
            Assert.Contains("Label \"The Open Door\"", app.Screen("activity SingleProductView"));
            phone.Execute("tap BasePage/Header/ReadButton");
            var reader = app.Screen("activity ReadiumReaderView");
            var server = Regex.Match(reader, @"WebView \[url (http://localhost:\d+)/reader\.html\?epub=1&.*productId=1\]").Groups[1].Value;
            Assert.NotEmpty(server);

            using var http = new HttpClient();
            // The reader starts its server on a task of its own: the page is there once it listens.
            string html = null;
            for (var i = 0; i < 50 && html == null; i++)
                try { html = http.GetStringAsync(server + "/reader.html").Result; }
                catch (AggregateException) { Thread.Sleep(100); }
            Assert.Contains("<html", html);
            // What reader.js posts on each page shown (the WebView stand-in runs no JavaScript).
            foreach (var (spine, page, cfi) in new[] { (0, 0, "/4/2"), (0, 1, "/4/4"), (1, 0, "/4/2"), (1, 1, "/4/6") })
            {
                var body = $"{{\"spineItemCount\":2,\"openPages\":[{{\"spineItemPageIndex\":{page},\"spineItemPageCount\":2,\"idref\":\"c{spine}\",\"spineItemIndex\":{spine}}}],\"epubName\":\"1\",\"idref\":\"c{spine}\",\"contentCFI\":\"{cfi}\"}}";
                Assert.Equal("ok", http.PostAsync(server + "/events/pageChanged", new StringContent(body, Encoding.UTF8)).Result.Content.ReadAsStringAsync().Result);
            }
            // The page turn reached the view model: the reading position is kept as the book's auto bookmark.
            var userId = Mvx.IoCProvider.Resolve<IAccountProvider>().CurrentAccount.Id;
            var bookmarks = Mvx.IoCProvider.Resolve<IModelDataGateway>().BookmarkRepository;
            for (var i = 0; i < 50 && bookmarks.GetAutoBookmark(1, userId)?.ContentCFI != "/4/6"; i++)
                Thread.Sleep(100);
            var auto = bookmarks.GetAutoBookmark(1, userId);
            Assert.Equal(("c1", "/4/6"), (auto?.IdRef, auto?.ContentCFI));

            // Back closes the book.
            phone.Execute("back");
            app.Screen("activity SingleProductView");
            // The next opening starts where the reading stopped.
            phone.Execute("tap BasePage/Header/ReadButton");
            Assert.Contains("&idref=c1&contentCFI=/4/6&", app.Screen("activity ReadiumReaderView"));
            phone.Execute("back");
            app.Screen("activity SingleProductView");
            phone.Execute("back");
            app.Screen("activity MainActivity");

            // Not a subscriber: the read button does not open the subscriber book.
            phone.Execute("tap homeRecyclerView#0/shelfPushRecyclerView#1/shelfPushImageContainer");
            Assert.Contains("Label \"The Locked Garden\"", app.Screen("activity SingleProductView"));
            phone.Execute("tap BasePage/Header/ReadButton");
            phone.Execute("wait 2");
            Assert.StartsWith("activity SingleProductView", phone.Execute("screen"));
            phone.Execute("back");
            app.Screen("activity MainActivity");

            app.SignOut();
        }

    }
}
