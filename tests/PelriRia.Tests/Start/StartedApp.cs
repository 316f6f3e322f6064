using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.Device;
using Microsoft.AspNetCore.Builder;
using Xunit;

namespace PelriRia.Tests.Start
{
    /// <summary>The app started once on a fresh phone against the API stand-in: one app start per process, as on a phone.</summary>
    public sealed class StartedApp : IAsyncLifetime
    {
        WebApplication api;

        public Phone Phone { get; private set; }

        public async Task InitializeAsync()
        {
            api = await PelriRiaApi.Program.StartAsync(new[] { "--port", "0", "--catalog", Path.Combine(AppContext.BaseDirectory, "catalog") });
            Phone = Phone.Start(api.Urls.First(), Path.Combine(Path.GetTempPath(), "start-" + Guid.NewGuid().ToString("N")));
        }

        public Task DisposeAsync() => api.StopAsync();
    }

    /// <summary>The tests that drive the started app; each leaves it on the authentication screen.</summary>
    [CollectionDefinition("Phone")]
    public class PhoneCollection : ICollectionFixture<StartedApp>
    {
    }
}
