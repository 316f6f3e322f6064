/*
 * Reports device and OS details from Android build properties, plus a device identifier read from
 * secure settings. The identifier lookup uses the context returned by IContextManager at call
 * time.
 */
using Android.Content;
using PelriRia.MobileApp.AndroidBase.Services;
using PelriRia.MobileApp.Business.LicenseManagement;

namespace PelriRia.MobileApp.AndroidBase.Services
{
	public class PelririaHardware : IPelririaHardware
	{
		private readonly IContextManager contextManager;

		public PelririaHardware(IContextManager contextManager)
		{
			this.contextManager = contextManager;
		}

		public string GetOperatingSystemVersion()
		{
			return Android.OS.Build.VERSION.Release;
		}

		public string GetDeviceModel()
		{
			// Returns the same manufacturer-and-model string as GetMachineName.
			return Android.OS.Build.Manufacturer + " :: " + Android.OS.Build.Model;
		}

		public string GetOperatingSystemName()
		{
			return "Android";
		}

		public string GetMachineName()
		{
			return Android.OS.Build.Manufacturer + " :: " + Android.OS.Build.Model;
		}

		public string GetUniqueIdentifier()
		{
			var context = this.contextManager.GetCurrentContext();
			// Reads ANDROID_ID from secure settings; the context manager must return a non-null
			// context here.
			var id = Android.Provider.Settings.Secure.GetString(context.ContentResolver, Android.Provider.Settings.Secure.AndroidId);
			return id;
		}
	}
}
