using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.Device;
using Xunit;

namespace PelriRia.Tests.Start
{
    public class StartTests
    {
        [Fact]
        public async Task TheAppStartsOnTheAuthenticationScreen()
        {
            var api = await PelriRiaApi.Program.StartAsync(new[] { "--port", "0", "--catalog", Path.Combine(AppContext.BaseDirectory, "catalog") });
            try
            {
                var phone = Phone.Start(api.Urls.First(), Path.Combine(Path.GetTempPath(), "start-" + Guid.NewGuid().ToString("N")));

                var screen = phone.Execute("screen");

                Assert.StartsWith("activity AuthenticationView (AuthenticationViewModel)", screen);
                Assert.Contains("signInButton Button \"Sign in\"", screen);
                Assert.Contains("signUpButton Button \"Sign up\"", screen);
            }
            finally
            {
                await api.StopAsync();
            }
        }
    }
}
