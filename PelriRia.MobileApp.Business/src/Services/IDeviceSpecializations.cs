/*
 * Gathers the platform-specific services for device, display, network, files, network status,
 * phone and hardware in one object, along with a device info model.
 */
namespace PelriRia.MobileApp.Business.Services
{
using PelriRia.MobileApp.Business.LicenseManagement;

public interface IDeviceSpecializations
{
    IDevice Device { get; }
    IDisplay Display { get; }
    INetwork Network { get; }
    IFileService FileService { get; }
    INetworkStatusService NetworkStatus { get; }
    IPhoneService Phone { get; }
    IPelririaHardware Hardware { get; }
    DeviceInfosModel DeviceInfosModel { get; }
}
}
