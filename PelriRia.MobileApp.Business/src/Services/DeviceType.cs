/*
 * Classifies the device form factor; AccountService sends its name as DeviceType in tracking.
 */
namespace PelriRia.MobileApp.Business.Services
{
public enum DeviceType
{
    Phone,
    Tablet,
    TV,
    Computer
}
}
