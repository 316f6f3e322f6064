/*
 * Reachability states with explicit values 0 to 3; zero means not reachable.
 */
namespace PelriRia.MobileApp.Business.Services
{
    public enum NetworkStatus
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaWiFiNetwork = 2,
        ReachableViaUnknownNetwork = 3
    }
}
