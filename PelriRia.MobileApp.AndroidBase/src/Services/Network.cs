/*
 * Classifies the active connection as WiFi, carrier data or not reachable, and checks whether a
 * host answers within a timeout. IsReachableByWifi combines the two, probing the host only when
 * WiFi is the active connection.
 */
using Android.App;
using Android.Content;
using Android.Net;
using Java.Net;
using System;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Services;

namespace PelriRia.MobileApp.AndroidBase.Services
{
	public class Network : INetwork
	{
		public event Action<NetworkStatus> ReachabilityChanged;

		public NetworkStatus InternetConnectionStatus()
		{
			NetworkStatus state = NetworkStatus.NotReachable;

			ConnectivityManager connectivityManager = (ConnectivityManager)Application.Context.GetSystemService(Context.ConnectivityService);
			NetworkInfo local = connectivityManager.ActiveNetworkInfo;
			// With no active network at all, the result is NotReachable.
			if (local == null)
			{
				return state;
			}

			// The type name is matched case-insensitively. A connection that is neither WiFi nor
			// mobile, or is not connected or connecting, stays NotReachable.
			if (local.TypeName.ToUpper().Contains("WIFI") && local.IsConnectedOrConnecting)
			{
				state = NetworkStatus.ReachableViaWiFiNetwork;
			}
			if (local.TypeName.ToUpper().Contains("MOBILE") && local.IsConnectedOrConnecting)
			{
				state = NetworkStatus.ReachableViaCarrierDataNetwork;
			}

			return state;
		}

		public Task<bool> IsReachable(string host, TimeSpan timeout)
		{
			return Task.Run(() =>
			{
				try
				{
					InetAddress address = InetAddress.GetByName(host);
					// The timeout is passed in whole milliseconds, e.g. 2.5 seconds becomes 2500.
					// Only an unknown host becomes false; other exceptions fault the task.
					return address != null && address.IsReachable((int)timeout.TotalMilliseconds);
				}
				catch (UnknownHostException)
				{
					return false;
				}
			});
		}

        public async Task<bool> IsReachableByWifi(string host, TimeSpan timeout)
        {
            var isWifi = InternetConnectionStatus() == NetworkStatus.ReachableViaWiFiNetwork;
			// The host probe is skipped when WiFi is not the active connection, and the result is
			// then false.
			if (isWifi) isWifi = await IsReachable(host, timeout);
			return isWifi;
		}
	}
}
