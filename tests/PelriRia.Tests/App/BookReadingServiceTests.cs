/*
 * Checks that BookReadingService.OpenBook, for an epub with a right while the network is up, ends
 * in one alert dialog and no exception when the download cannot be queued. Fakes stand in only for
 * the collaborators this path uses, and null fills every other slot of the constructor. The
 * download fake hands back an already-faulted task, so the failure happens as soon as the service
 * awaits it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Accounts;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.Business.Products.Services;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.MobileApp.Services;
using PelriRia.MobileApp.Services.Concretes;
using PelriRia.Rest;
using PelriRia.Tests.ViewModels;
using Xamarin.Essentials;
using Xunit;

namespace PelriRia.Tests.AppLogic
{
    /// <summary>
    /// Tests in one xUnit collection run one at a time, so this test's change to the static
    /// FileSystem.AppDataDirectory cannot race with the other test class that sets it.
    /// </summary>
    [Collection("SecureStorage")]
    public class BookReadingServiceTests
    {
        /// <summary>
        /// OpenBook of a book with a right, online, not on the phone, whose download cannot even be queued (its link
        /// cannot be had): the download error and its retry are offered.
        /// </summary>
        [Fact]
        public async Task ABookDownloadThatCannotBeQueuedShowsTheDownloadError()
        {
            // A new GUID names the folder on each run, so no book file from an earlier run is
            // found there and the book counts as not on the phone.
            FileSystem.AppDataDirectory = Path.Combine(Path.GetTempPath(), "book-reading-" + Guid.NewGuid().ToString("N"), "files");
            var dialogs = Fake.Of<IDialogService>();
            var accounts = Fake.Of<IAccountProvider>(new Dictionary<string, object> { { "get_CurrentAccount", new CurrentAccountModel { Id = 1 } } });
            var device = Fake.Of<IDeviceSpecializations>(new Dictionary<string, object>
            {
                { "get_NetworkStatus", Fake.Of<INetworkStatusService>(new Dictionary<string, object> { { "IsNetworkAvailable", Task.FromResult(true) } }) }
            });
            var request = Fake.Of<IProductRequest>(new Dictionary<string, object> { { "GetRightAsync", Task.FromResult(110) } });
            // Task.FromException gives a task that is already faulted; awaiting it throws this
            // HttpRequestException.
            var files = Fake.Of<IProductFileService>(new Dictionary<string, object> { { "DownloadProductAsync", Task.FromException(new HttpRequestException("unreachable")) } });
            var service = new BookReadingService(null, null, null, device, null, Fake.Of<IThreadManager>(), Fake.Of<IEpubReaderPageLauncher>(), dialogs,
                accounts, request, Fake.Of<IMessageSender>(), files, null, null, null, null);

            // OpenBook has to return normally; an exception escaping the failed download would
            // fail the test before the assert.
            await service.OpenBook(new ProductModel { Id = 5, Title = "Five", Extensions = new List<string> { "epub" } });

            // Exactly one dialog call, and it is ShowAlertDialog; an extra or different dialog
            // call fails the test.
            Assert.Equal(new[] { "ShowAlertDialog" }, Fake.CallsOf(dialogs));
        }
    }
}
