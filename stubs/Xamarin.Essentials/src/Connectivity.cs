// Stand-in for Xamarin.Essentials.Connectivity: Internet, unless the device is set offline.
namespace Xamarin.Essentials
{
    public enum NetworkAccess
    {
        Unknown,
        None,
        Local,
        ConstrainedInternet,
        Internet
    }

    public static class Connectivity
    {
        // Set by the device host to take the phone off the network.
        public static bool Offline { get; set; }

        public static NetworkAccess NetworkAccess => Offline ? NetworkAccess.None : NetworkAccess.Internet;
    }
}
