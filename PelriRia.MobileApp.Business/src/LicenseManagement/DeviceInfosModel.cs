/*
 * Builds a DeviceInfosModel from an IDevice and an IPelririaHardware; LicenseManagementService
 * sends its fields when it registers a device. Two extension overloads let either object start the
 * call, and the second only swaps its arguments into the first.
 */
using PelriRia.MobileApp.Business.Services;

namespace PelriRia.MobileApp.Business.LicenseManagement
{
    public static class DeviceInfosMapper
    {
        public static DeviceInfosModel MapToDeviceInfosModel(this IDevice device, IPelririaHardware hardware)
        {
            // All text fields come from hardware calls and only DeviceType comes from device, so
            // neither argument may be null.
            var deviceModel = new DeviceInfosModel
            {
                MachineName = hardware.GetMachineName(),
                Os = hardware.GetOperatingSystemName(),
                OsVersion = hardware.GetOperatingSystemVersion(),
                Identifier = hardware.GetUniqueIdentifier(),
                Model = hardware.GetDeviceModel(),
                DeviceType = device.DeviceType
            };

            return deviceModel;
        }

        public static DeviceInfosModel MapToDeviceInfosModel(this IPelririaHardware hardware, IDevice device) =>
            MapToDeviceInfosModel(device, hardware);
    }

    public class DeviceInfosModel
    {
        public string Identifier { get; set; }

        public string Model { get; set; }

        public string MachineName { get; set; }

        public string Os { get; set; }

        public string OsVersion { get; set; }

        public DeviceType DeviceType { get; set; }
    }
}
