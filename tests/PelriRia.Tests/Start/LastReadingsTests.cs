using System.Linq;
using System.Net.Http;
using System.Text;
using Xunit;

namespace PelriRia.Tests.Start
{
    [Collection("Phone")]
    public class LastReadingsTests
    {
        readonly StartedApp app;

        public LastReadingsTests(StartedApp app)
        {
            this.app = app;
        }

        [Fact]
        public void ABookReadOnAnotherDeviceIsListedInLastReadingsUntilItIsRemovedThere()
        {
            var phone = app.Phone;
            app.SignIn();
            // Another device opens the PDF (3): the API keeps the view for the account.
            var tracking = app.ApiState().Accounts.Single(a => a.Email == "reader@example.com").TrackingId;
            var api = app.Api.Urls.First();
            using var http = new HttpClient();
            // .Result blocks until the post completes, and EnsureSuccessStatusCode throws on any
            // non-success status, so a refused post fails the test here.
            http.PostAsync(api + "/v2/stats/productView", new StringContent($"{{\"TrackingId\":\"{tracking}\",\"ProductId\":3}}", Encoding.UTF8, "application/json")).Result.EnsureSuccessStatusCode();
            phone.Execute("tap tv_label~2");
            app.ScreenShowing("titleTextView TextView \"A Plain Paper\"");

            // Removed there, it leaves the list at its next remote load.
            http.DeleteAsync($"{api}/v1/users/{tracking}/actions/views/3").Result.EnsureSuccessStatusCode();
            // Going to tv_label and then back to tv_label~2 gives the list its next remote load.
            phone.Execute("tap tv_label");
            phone.Execute("tap tv_label~2");
            var screen = phone.Execute("screen");
            // Polls at most 30 times, 0.5 s apart, about 15 s in all, while the title is still
            // shown.
            for (var i = 0; i < 30 && screen.Contains("\"A Plain Paper\""); i++)
                screen = phone.Execute("wait 0.5") + phone.Execute("screen");
            Assert.DoesNotContain("\"A Plain Paper\"", screen);

            app.SignOut();
        }
    }
}
