/*
 * Reports whether the device has an active, connected network, using the system
 * ConnectivityManager.
 */
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Net;
using PelriRia.MobileApp.Business.Services;

namespace PelriRia.MobileApp.AndroidBase.Helpers
{
    public class NetworkStatusService : INetworkStatusService
    {
        public async Task<bool> IsNetworkAvailable()
        {
            var connectivityManager = (ConnectivityManager) Application.Context.GetSystemService(Context.ConnectivityService);            
            var activeConnection    = connectivityManager.ActiveNetworkInfo;

            // No active network counts as offline.
            if (activeConnection == null)
                return false;

            // A network can be active without being connected yet; that case returns false.
            return activeConnection.IsConnected;
        }
    }
}
