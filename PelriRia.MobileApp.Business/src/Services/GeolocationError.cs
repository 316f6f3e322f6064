/*
 * Reasons a position request can fail: the position is unavailable or permission is missing.
 */
namespace PelriRia.MobileApp.Business.Services
{
    public enum GeolocationError
    {
        PositionUnavailable,
        Unauthorized,
    }

}
