using Xunit;

namespace PelriRia.Tests.Start
{
    [Collection("Phone")]
    public class StartTests
    {
        readonly StartedApp app;

        public StartTests(StartedApp app)
        {
            this.app = app;
        }

        [Fact]
        public void TheAppStartsOnTheAuthenticationScreen()
        {
            var screen = app.Phone.Execute("screen");

            Assert.StartsWith("activity AuthenticationView (AuthenticationViewModel)", screen);
            Assert.Contains("signInButton Button \"Sign in\"", screen);
            Assert.Contains("signUpButton Button \"Sign up\"", screen);
        }
    }
}
