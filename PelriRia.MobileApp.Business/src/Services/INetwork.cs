/*
 * Tests whether a host can be reached, in general or over Wi-Fi, within a timeout. It also reports
 * connection status and raises status changes through ReachabilityChanged.
 */
namespace PelriRia.MobileApp.Business.Services
{
using System;
using System.Threading.Tasks;

public interface INetwork
{
    Task<bool> IsReachable(string host, TimeSpan timeout);
    Task<bool> IsReachableByWifi(string host, TimeSpan timeout);
    NetworkStatus InternetConnectionStatus();

    event Action<NetworkStatus> ReachabilityChanged;
}
}
