/*
 * Describes the running device: form factor, id, display, phone and network services, name and
 * hardware details, memory, language and time zone, and a way to launch a URI. AccountService
 * reads DeviceType for tracking.
 */
namespace PelriRia.MobileApp.Business.Services
{
using System;
using System.Threading.Tasks;

public interface IDevice
{
    DeviceType DeviceType { get; }
    string Id { get; }
    IDisplay Display { get; }
    IPhoneService PhoneService { get; }
    INetwork Network { get; }
    string Name { get; }
    string FirmwareVersion { get; }
    string HardwareVersion { get; }
    string Manufacturer { get; }
    long TotalMemory { get; }
    string LanguageCode { get; }
    double TimeZoneOffset { get; }
    string TimeZone { get; }
    Orientation Orientation { get; }
    Task<bool> LaunchUriAsync(Uri uri);
}
}
