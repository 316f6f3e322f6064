using Android.Content;
using Android.Net;
using Android.Telephony;
using PelriRia.MobileApp.Business.Services;

namespace PelriRia.MobileApp.AndroidBase.Services
{
    /// <summary>
    /// Telephony of the device, read through the current top activity on each call. The operator
    /// and SIM details are not read (null).
    /// </summary>
    public class PhoneService : IPhoneService
    {
        private readonly IContextManager contextManager;

        public PhoneService(IContextManager contextManager)
        {
            this.contextManager = contextManager;
        }

        public string CellularProvider => null;

        /// <summary>
        /// True while the active network is the mobile one; null otherwise, since another active
        /// network (wifi) says nothing about cellular data.
        /// </summary>
        public bool? IsCellularDataEnabled
        {
            get
            {
                var network = ActiveNetwork;
                if (network != null && network.IsConnected && network.TypeName.ToUpper().Contains("MOBILE"))
                    return true;
                return null;
            }
        }

        public bool? IsCellularDataRoamingEnabled => null;

        public bool? IsNetworkAvailable => ActiveNetwork?.IsConnected ?? false;

        public string ICC => null;

        public string MCC => null;

        public string MNC => null;

        /// <summary>A device with a telephony radio (not PhoneType.None) can text.</summary>
        public bool CanSendSMS
        {
            get
            {
                var telephonyManager = (TelephonyManager)contextManager.GetCurrentContext().GetSystemService(Context.TelephonyService);
                return telephonyManager.PhoneType != PhoneType.None;
            }
        }

        /// <summary>Opens the dialer with the number; the user places the call.</summary>
        public void DialNumber(string number)
        {
            var intent = new Intent(Intent.ActionView, Uri.Parse("tel:" + number));
            contextManager.GetCurrentContext().StartActivity(intent);
        }

        /// <summary>Opens the default SMS app with the recipient and the text filled in.</summary>
        public void SendSMS(string to, string body)
        {
            var intent = new Intent(Intent.ActionSendto, Uri.Parse("smsto:" + to));
            intent.PutExtra("sms_body", body);
            contextManager.GetCurrentContext().StartActivity(intent);
        }

        private NetworkInfo ActiveNetwork
        {
            get
            {
                var connectivityManager = (ConnectivityManager)contextManager.GetCurrentContext().GetSystemService(Context.ConnectivityService);
                return connectivityManager.ActiveNetworkInfo;
            }
        }
    }
}
