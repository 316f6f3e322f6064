/*
 * Gives the operating system name and version, device model, machine name and a unique identifier
 * as strings.
 */
namespace PelriRia.MobileApp.Business.LicenseManagement
{
    public interface IPelririaHardware
    {
        string GetOperatingSystemVersion();
        string GetDeviceModel();
        string GetOperatingSystemName();
        string GetMachineName();
        string GetUniqueIdentifier();
    }
}
