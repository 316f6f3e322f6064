using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.Device;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json;
using Xunit;

namespace PelriRia.Tests.Start
{
    /// <summary>The app started once on a fresh phone against the API stand-in: one app start per process, as on a phone.</summary>
    public sealed class StartedApp : IAsyncLifetime
    {
        WebApplication api;
        readonly string apiData = Path.Combine(Path.GetTempPath(), "start-api-" + Guid.NewGuid().ToString("N"));

        /// <summary>The API stand-in; a test may change its state or its catalog copy (its Store service).</summary>
        public WebApplication Api => api;

        public Phone Phone { get; private set; }

        public async Task InitializeAsync()
        {
            api = await StartApi(0);
            Phone = Phone.Start(api.Urls.First(), Path.Combine(Path.GetTempPath(), "start-" + Guid.NewGuid().ToString("N")));
        }

        public Task DisposeAsync() => api.StopAsync();

        /// <summary>What the API stand-in has stored.</summary>
        public PelriRiaApi.State ApiState() => JsonConvert.DeserializeObject<PelriRiaApi.State>(File.ReadAllText(Path.Combine(apiData, "state.json")));

        /// <summary>Runs the action while the API stand-in is stopped (nothing listens at its address), then starts it there again.</summary>
        public void WhileTheApiIsDown(Action action)
        {
            var port = new Uri(api.Urls.First()).Port;
            api.StopAsync().Wait();
            try
            {
                action();
            }
            finally
            {
                api = StartApi(port).Result;
            }
        }

        /// <summary>Starts the API stand-in on the port (0: a free one) with the sample catalog and this run's data.</summary>
        Task<WebApplication> StartApi(int port) =>
            PelriRiaApi.Program.StartAsync(new[] { "--port", port.ToString(), "--catalog", Path.Combine(AppContext.BaseDirectory, "catalog"), "--data", apiData });

        /// <summary>Signs the sample account in from the authentication screen.</summary>
        public void SignIn()
        {
            Phone.Execute("tap signInButton");
            Phone.Execute("type emailEditText reader@example.com");
            Phone.Execute("type passwordEditText reader-pass-1");
            Phone.Execute("tap validateButton");
            Screen("activity MainActivity");
        }

        /// <summary>Signs out from the menu, back to the authentication screen.</summary>
        public void SignOut()
        {
            Phone.Execute("tap home");
            Phone.Execute("tap fragment_ys_menu_logout");
            Screen("activity AuthenticationView (AuthenticationViewModel)");
        }

        /// <summary>The screen, once it shows the text (within about 15 s).</summary>
        public string ScreenShowing(string text)
        {
            var screen = Phone.Execute("screen");
            for (var i = 0; i < 30 && !screen.Contains(text); i++)
                screen = Phone.Execute("wait 0.5") + Phone.Execute("screen");
            Assert.Contains(text, screen);
            return screen;
        }

        /// <summary>The screen, once its first line starts so (within about 15 s).</summary>
        public string Screen(string start)
        {
            var screen = Phone.Execute("screen");
            for (var i = 0; i < 30 && !screen.StartsWith(start); i++)
                screen = Phone.Execute("wait 0.5") + Phone.Execute("screen");
            Assert.StartsWith(start, screen);
            return screen;
        }
    }

    /// <summary>The tests that drive the started app; each leaves it on the authentication screen.</summary>
    [CollectionDefinition("Phone")]
    public class PhoneCollection : ICollectionFixture<StartedApp>
    {
    }
}
