/*
 * Checks two menu pages on the shared signed-in app: Help, whose FAQ answers hand their links to
 * the phone's browser and mail commands, and Explore, which shows a no-connection view while
 * offline until a retry once back online.
 */
using Xunit;

namespace PelriRia.Tests.Start
{
    /// <summary>The menu's Help and Explore pages.</summary>
    [Collection("Phone")]
    public class MenuPagesTests
    {
        readonly StartedApp app;

        public MenuPagesTests(StartedApp app)
        {
            this.app = app;
        }

        [Fact]
        public void TheHelpPagesLinksOpenTheFaqAndAnEMailToSupport()
        {
            var phone = app.Phone;
            app.SignIn();
            phone.Execute("tap home");
            phone.Execute("tap Help");
            phone.Execute("tap How does the subscription work?");
            // The tap's output reports what was handed to the browser, so the link is checked
            // without leaving the app.
            Assert.Contains("opened: https://en.faq.example/Static/Faq#faq-2_subscription", phone.Execute("tap Learn more"));
            phone.Execute("tap PriceInfo/Heading");
            phone.Execute("tap A question not answered here?");
            Assert.Contains("e-mail: to user.support@books-portal.example", phone.Execute("tap Write to our support team."));
            app.SignOut();
        }

        [Fact]
        public void OfflineTheExplorerShowsItsNoConnectionViewUntilARetryOnline()
        {
            var phone = app.Phone;
            app.SignIn();
            phone.Execute("offline");
            phone.Execute("tap home");
            phone.Execute("tap Explore");
            Assert.Contains("noConnectionView ScrollView", phone.Execute("screen"));
            // The view is checked gone only after the retry, so going online must come first.
            phone.Execute("online");
            phone.Execute("tap buttonReTry");
            Assert.DoesNotContain("noConnectionView", phone.Execute("screen"));
            app.SignOut();
        }
    }
}
