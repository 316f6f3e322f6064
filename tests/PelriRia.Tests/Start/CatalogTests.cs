using Xunit;

namespace PelriRia.Tests.Start
{
    [Collection("Phone")]
    public class CatalogTests
    {
        readonly StartedApp app;

        public CatalogTests(StartedApp app)
        {
            this.app = app;
        }

        [Fact]
        public void AShelfProductOpensItsPageAndGoesToTheFavoritesListAndOutAgain()
        {
            var phone = app.Phone;
            app.SignIn();
            // The home's first shelf, from the API stand-in, shows the catalog's first book.
            Assert.Contains("homeRecyclerView#0/shelfPushLabelTextView TextView \"New books\"", phone.Execute("wait 1") + phone.Execute("screen"));

            Assert.DoesNotContain("error report", phone.Execute("tap homeRecyclerView#0/shelfPushRecyclerView#0/shelfPushImageContainer"));
            var shown = phone.Execute("screen");
            Assert.StartsWith("activity SingleProductView (SingleProductViewModel)", shown);
            Assert.Contains("Heading Label \"The Open Door\"", shown);

            // A suggestion tile opens its product's page through the page's command; back returns to this one.
            phone.Execute("tap list#0");
            Assert.Contains("Heading Label \"The Locked Garden\"", phone.Execute("screen"));
            phone.Execute("back");

            // AddFavorite's handler logs through RemoteLogging: no crash, no error report.
            var events = phone.Execute("tap BasePage/Header/FavButton") + phone.Execute("back");
            Assert.DoesNotContain("crash", events);
            Assert.DoesNotContain("error report", events);
            phone.Execute("tap home");
            phone.Execute("tap Favorites");
            Assert.Contains("favoriteRecyclerView#0/titleTextView TextView \"The Open Door\"", phone.Execute("screen"));

            phone.Execute("tap favoriteRecyclerView#0/favoriteImageButton");
            phone.Execute("tap Button1");
            var favorites = phone.Execute("wait 0.5") + phone.Execute("screen");
            Assert.Contains("no_favorite_textview", favorites);
            Assert.DoesNotContain("favoriteRecyclerView#0", favorites);

            app.SignOut();
        }

        [Fact]
        public void AShelfLinkToTheAppsSelectionOpensExplorerAndAnOutsideLinkTheBrowser()
        {
            var phone = app.Phone;
            app.SignIn();
            // The first shelf's fourth book is the audiobook: its badge follows its type.
            Assert.Contains("homeRecyclerView#0/shelfPushRecyclerView#3/productTypeIconeImageView ImageView [image audio_label]", phone.Execute("wait 1") + phone.Execute("screen"));

            phone.Execute("tap homeRecyclerView#0/shelfPushLabelTextView");
            Assert.Matches(@"web_view YsWebView \[url http://127\.0\.0\.1:\d+/selection\.html\?name=new-books&", phone.Execute("screen"));
            phone.Execute("back");
            // The editorial's second link is outside the app's site.
            Assert.Contains("opened: https://www.example.org/reading-tips", phone.Execute("tap homeRecyclerView#2/imageView2"));

            app.SignOut();
        }
    }
}
