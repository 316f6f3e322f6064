/*
 * Read-only tracking settings: three integer ids, a package name and a conversion key.
 */
namespace PelriRia.MobileApp.Business.Tracking
{
    public interface ITrackingConfig
    {
        int AdvertiserId { get; }
        int AppId { get; }
        string PackageName { get; }
        int StoreAppId { get; }
        string ConversionKey { get; }
    }
}
