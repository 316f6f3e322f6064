/*
 * A tracking configuration that returns fixed values: zero for every numeric id, plus a constant
 * package name and a constant conversion key.
 */
using PelriRia.MobileApp.Business.Tracking;

namespace PelriRia.MobileApp.AndroidBase.Tracking
{
    public class TrackingConfig : ITrackingConfig     
    {
        public int AdvertiserId { get { return 0; } }

        public int AppId { get { return 0; } }

        public string PackageName { get { return "pelriria.mobileapp"; } }

        public int StoreAppId { get { return 0; } }

        public string ConversionKey { get { return "YOUR_CONVERSION_KEY"; } }
    }
}
