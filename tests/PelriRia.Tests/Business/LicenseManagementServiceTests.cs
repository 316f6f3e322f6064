/*
 * Drives LicenseManagementService.AllowDevice against a fake device request that holds the
 * account's known devices and counts registrations and listings. It uses a temporary data folder
 * and the SecureStorage entry "LicenseKey", which holds the base64 of a DateTime's ticks. Five
 * other devices seen recently are refused, and nothing is registered or stored. A device already
 * in the list is validated and today's date is stored. A stored date 31 days old gives
 * SessionExpired before the device list is fetched, and the key is cleared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.LicenseManagement;
using PelriRia.MobileApp.Business.LicenseManagement.Services.Concretes;
using PelriRia.MobileApp.Business.Services;
using PelriRia.Rest;
using PelriRia.Rest.Internal.Accounts;
using PelriRia.Rest.Internal.Accounts.Models.v1;
using Xamarin.Essentials;
using Xunit;

namespace PelriRia.Tests.Business
{
    /// <summary>
    /// SecureStorage is process-wide, so classes touching it share this collection and do not run
    /// in parallel.
    /// </summary>
    [Collection("SecureStorage")]
    public class LicenseManagementServiceTests : IDisposable
    {
        private const string ThisDevice = "this-device";
        private readonly string dataFolder = Path.Combine(Path.GetTempPath(), "business-tests-" + Guid.NewGuid().ToString("N"));
        private readonly DeviceRequest devices = new DeviceRequest();
        private readonly LicenseManagementService service;

        public LicenseManagementServiceTests()
        {
            Directory.CreateDirectory(dataFolder);
            // Points the Essentials app data folder inside the temporary folder for this instance.
            FileSystem.AppDataDirectory = Path.Combine(dataFolder, "files");
            service = new LicenseManagementService(new StorageDirectories(dataFolder), devices);
        }

        public void Dispose()
        {
            Directory.Delete(dataFolder, true);
        }

        /// <summary>
        /// The identifier matches ThisDevice, which is the id the tests put in or leave out of the
        /// known list.
        /// </summary>
        private static DeviceInfosModel Phone() =>
            new DeviceInfosModel { Identifier = ThisDevice, DeviceType = DeviceType.Phone, Os = "Android", OsVersion = "13", MachineName = "phone", Model = "model" };

        [Fact]
        public async Task FiveOtherDevicesSeenInThreeMonthsRefuseThisOne()
        {
            // Devices other-1 to other-5 were last seen 10, 20, 30, 40 and 50 days ago, all within
            // three months.
            devices.Known.AddRange(Enumerable.Range(1, 5).Select(i =>
                new AccountDeviceModel { DeviceId = "other-" + i, LastSeen = DateTime.Now.AddDays(-10 * i) }));

            var result = await service.AllowDevice(Phone());

            Assert.Equal(CheckDeviceResult.MaxDeviceCount, result);
            Assert.Empty(devices.Registered);
            // No licence key was written, so GetAsync gives null.
            Assert.Null(await SecureStorage.GetAsync("LicenseKey"));
        }

        [Fact]
        public async Task ListedDeviceIsValidatedAndTheLicenceDateStored()
        {
            // Last seen a year ago, yet it is still validated: being in the account's list is what
            // counts here.
            devices.Known.Add(new AccountDeviceModel { DeviceId = ThisDevice, LastSeen = DateTime.Now.AddYears(-1) });

            var result = await service.AllowDevice(Phone());

            Assert.Equal(CheckDeviceResult.Validated, result);
            var stored = await SecureStorage.GetAsync("LicenseKey");
            // The key decodes to 8 bytes of ticks. DateTime(ticks) is compared with UtcNow and
            // must fall within the last minute.
            var ticks = BitConverter.ToInt64(Convert.FromBase64String(stored), 0);
            Assert.InRange(DateTime.UtcNow - new DateTime(ticks), TimeSpan.Zero, TimeSpan.FromMinutes(1));
        }

        [Fact]
        public async Task LicenceOlderThanThirtyDaysGivesSessionExpired()
        {
            // 31 days back is one day past the 30-day limit the test name gives.
            var old = DateTime.UtcNow.AddDays(-31).Ticks;
            await SecureStorage.SetAsync("LicenseKey", Convert.ToBase64String(BitConverter.GetBytes(old)));
            devices.Known.Add(new AccountDeviceModel { DeviceId = ThisDevice, LastSeen = DateTime.Now });

            var result = await service.AllowDevice(Phone());

            Assert.Equal(CheckDeviceResult.SessionExpired, result);
            // Listed stays 0, so the expired key is detected before GetDevicesAsync is called.
            Assert.Equal(0, devices.Listed);
            // The key is overwritten with an empty string instead of being removed, so GetAsync
            // does not give null here.
            Assert.Equal(string.Empty, await SecureStorage.GetAsync("LicenseKey"));
        }

        private class DeviceRequest : IAccountDeviceRequest
        {
            public List<AccountDeviceModel> Known { get; } = new List<AccountDeviceModel>();
            public List<string> Registered { get; } = new List<string>();
            public int Listed { get; private set; }

            public RequestError Error { get; } = new RequestError();

            public Task CreateOrUpdateDeviceAsync(DeviceTypeName deviceTypeName, string deviceId, string os, string osVersion, string label, string modelName)
            {
                Registered.Add(deviceId);
                return Task.CompletedTask;
            }

            public Task<IEnumerable<AccountDeviceModel>> GetDevicesAsync()
            {
                Listed++;
                // The live Known list is returned, so anything a test adds before the call is
                // seen.
                return Task.FromResult<IEnumerable<AccountDeviceModel>>(Known);
            }
        }

        /// <summary>
        /// Only AppDataFolder is given. Every other member throws, so any use of them fails the
        /// test.
        /// </summary>
        private class StorageDirectories : IStorageDirectories
        {
            public StorageDirectories(string appDataFolder) => AppDataFolder = appDataFolder;
            public string AppDataFolder { get; }
            public string GetBookInstallDirectory(int userId) => throw new NotSupportedException();
            public string GetHomeImageStoragePath(string url) => throw new NotSupportedException();
            public List<int> GetResidualUserIds() => throw new NotSupportedException();
            public string GetExtractInstallDirectory() => throw new NotSupportedException();
            public string GetProductImagePath(int productId) => throw new NotSupportedException();
            public string GetImagePath(string url) => throw new NotSupportedException();
        }
    }
}
