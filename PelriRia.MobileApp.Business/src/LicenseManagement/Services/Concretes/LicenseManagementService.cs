/*
 * Decides whether the current device may use the account by combining a local license with the
 * account's device list on the server. A license is its creation time as UtcNow ticks, stored
 * base64-encoded in SecureStorage. It expires once its age reaches licenseExpiry, which defaults
 * to 30 days, and removing it writes an empty string. AllowDevice clears an expired license and
 * renews the license for a known device. It registers a new device only while fewer than five
 * distinct devices were seen in the last three months. If any step throws, the result falls back
 * to the expiry check alone.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Reporting;
using PelriRia.MobileApp.Business.Services;
using PelriRia.Rest.Internal.Accounts;
using Xamarin.Essentials;

namespace PelriRia.MobileApp.Business.LicenseManagement.Services.Concretes
{
    public class LicenseManagementService : ILicenseManagementService
    {
        private const string LicenseFileName = "license.bin";
        private const string LicenseKeyName = "LicenseKey";
        private readonly TimeSpan licenseExpiry;
        private readonly string licenseFilePath;
        private readonly IAccountDeviceRequest deviceRequest;

        public LicenseManagementService(
            IStorageDirectories storageDirectories,
            IAccountDeviceRequest deviceRequest,
            TimeSpan? licenseExpiry = null)
        {
            this.deviceRequest = deviceRequest;
            this.licenseFilePath = Path.Combine(storageDirectories.AppDataFolder, LicenseFileName);
            this.licenseExpiry = licenseExpiry ?? System.TimeSpan.FromDays(30);
        }

        public static int GetAvailableDevices()
        {
            // A fixed limit of five devices, used by both AllowDevice and GetRemainingDevices.
            return 5;
        }

        public async Task<DateTime> ReadLicenseBirth()
        {
            var license = await SecureStorage.GetAsync(LicenseKeyName);
            var bytes = Convert.FromBase64String(license);
            var ticks = BitConverter.ToInt64(bytes, 0);
            // Reverses CreateLicense: the eight bytes hold UtcNow ticks, which FromBinary reads
            // back as a date with the same ticks.
            return DateTime.FromBinary(ticks);
        }

        public async Task CreateLicense()
        {
            var now = DateTime.UtcNow.Ticks;
            var bites = BitConverter.GetBytes(now);
            var byteStrings = Convert.ToBase64String(bites);

            await SecureStorage.SetAsync(LicenseKeyName, byteStrings);
        }

        public async Task<bool> IsLicenseExpired()
        {
            var licenseDate = await ReadLicenseBirth();
            TimeSpan duration = DateTime.UtcNow - licenseDate;
            // An age equal to the limit already counts as expired, so with the 30-day default a
            // license created exactly 30 days ago fails.
            return duration >= licenseExpiry;
        }

        public async Task<CheckDeviceResult> AllowDevice(DeviceInfosModel model)
        {
            try
            {
                var license = await SecureStorage.GetAsync(LicenseKeyName);

                // Null and the empty string written by RemoveLicense both mean no license, and
                // IsLicenseExpired is only called when a license exists.
                var exists = !string.IsNullOrEmpty(license);

                var licenseExpired = exists && await IsLicenseExpired();

                if (exists && licenseExpired)
                {
                    await RemoveLicense();
                    return CheckDeviceResult.SessionExpired;
                }

                var devices = (await deviceRequest.GetDevicesAsync()).ToList();

                //Si le deviceId est déjà connu on renouvelle la licence
                if (devices.Any(d => d.DeviceId == model.Identifier))
                {
                    // A known device only gets a fresh license; it is not counted against the
                    // limit or registered again.
                    await CreateLicense();
                    return CheckDeviceResult.Validated;
                }

                //Appareils vus durant les 3 derniers mois
                var devicesLastsMonths = devices.Where(w => w.LastSeen > DateTime.Now.AddMonths(-3)).Select(s => s.DeviceId).Distinct().ToList();

                // Only distinct ids seen within three months of local now are counted. For
                // example, six listed devices of which three are recent give 5 - 3 = 2 remaining,
                // so this device is registered.
                var remaining = Math.Max(0, GetAvailableDevices() - devicesLastsMonths.Count);

                if (remaining > 0)
                {
                    await deviceRequest.CreateOrUpdateDeviceAsync(GetDeviceTypeName(model), model.Identifier, model.Os, model.OsVersion, model.MachineName, model.Model);

                    await CreateLicense();

                    return CheckDeviceResult.Validated;
                }

                return CheckDeviceResult.MaxDeviceCount;
            }
            catch (Exception ex)
            {
                ErrorReportingUtility.Report(ex, "AllowDevice", "LicenseManagementService", null, "### Error while Checking License.");
            }

            // After an error the result rests on the stored license alone: an expired license
            // gives SessionExpired, and otherwise the device is allowed.
            if (await IsLicenseExpired())
            {
                await RemoveLicense();
                return CheckDeviceResult.SessionExpired;
            }

            return CheckDeviceResult.Validated;
        }

        private async Task RemoveLicense()
        {
            await SecureStorage.SetAsync(LicenseKeyName, string.Empty);
        }

        private DeviceTypeName GetDeviceTypeName(DeviceInfosModel model)
        {
            switch (model.DeviceType)
            {
                case DeviceType.Phone:
                    return DeviceTypeName.Phone;
                case DeviceType.Tablet:
                    return DeviceTypeName.Tablet;
                case DeviceType.TV:
                    return DeviceTypeName.TV;
                case DeviceType.Computer:
                    return DeviceTypeName.Computer;
                default:
                    // Any other DeviceType is sent as Phone.
                    return DeviceTypeName.Phone;
            }
        }

        public async Task<int> GetRemainingDevices()
        {
            try
            {
                int available = GetAvailableDevices();

                var devices = await deviceRequest.GetDevicesAsync();

                // Counts every listed device, not only the recent ones AllowDevice counts. For
                // example, seven devices give max(0, 5 - 7) = 0, and any error also gives 0.
                return Math.Max(0, available - devices.Count());
            }
            catch (Exception ex)
            {
                ErrorReportingUtility.Report(ex);
                return 0;
            }
        }
    }
}
