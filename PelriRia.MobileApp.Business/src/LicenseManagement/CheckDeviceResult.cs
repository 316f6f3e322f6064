/*
 * Lists the outcomes of a device check: validation, session expiry, device limit, or a file access
 * failure.
 */
namespace PelriRia.MobileApp.Business.LicenseManagement
{
public enum CheckDeviceResult
{
    Validated,
    SessionExpired,
    MaxDeviceCount,
    FileAccessErrorOccured
}
}
