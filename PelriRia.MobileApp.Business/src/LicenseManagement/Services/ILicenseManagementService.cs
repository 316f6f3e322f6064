/*
 * Authorizes a device, creates the license, and reports the remaining device count, whether the
 * license has expired, and its birth date.
 */
namespace PelriRia.MobileApp.Business.LicenseManagement.Services
{
using System;
using System.Threading.Tasks;

public interface ILicenseManagementService
{
    Task<CheckDeviceResult> AllowDevice(DeviceInfosModel model);

    Task CreateLicense();

    Task<int> GetRemainingDevices();
    Task<bool> IsLicenseExpired();
    Task<DateTime> ReadLicenseBirth();
}
}
