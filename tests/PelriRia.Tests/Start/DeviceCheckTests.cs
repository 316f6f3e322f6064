using System.IO;
using System.Threading;
using MvvmCross;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Services;
using Xunit;

namespace PelriRia.Tests.Start
{
    [Collection("Phone")]
    public class DeviceCheckTests
    {
        readonly StartedApp app;

        public DeviceCheckTests(StartedApp app)
        {
            this.app = app;
        }

        [Fact]
        public void AfterTheDeviceCheckABookFileWhoseRightIsGoneIsDeletedAndAGrantedOneStays()
        {
            app.SignIn();
            var books = Mvx.IoCProvider.Resolve<IStorageDirectories>().GetBookInstallDirectory(Mvx.IoCProvider.Resolve<IAccountProvider>().CurrentAccount.Id);
            // The sample account has no right on the subscriber book (2); the free book (1) stays granted.
            var gone = Path.Combine(books, "2.epub");
            var kept = Path.Combine(books, "1.epub");
            var placed = !File.Exists(kept);
            File.WriteAllText(gone, "");
            if (placed)
                File.WriteAllText(kept, "");
            app.SignOut();

            // The next main screen checks the device once the last check is over 3 s old, then the books' rights.
            app.Phone.Execute("wait 3");
            app.SignIn();
            for (var i = 0; i < 50 && File.Exists(gone); i++)
                Thread.Sleep(100);
            Assert.False(File.Exists(gone));
            Assert.True(File.Exists(kept));
            if (placed)
                File.Delete(kept);
            app.SignOut();
        }
    }
}
