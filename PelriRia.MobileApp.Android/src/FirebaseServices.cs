/*
 * Sends analytics to Firebase Analytics. Each send method gets the Firebase instance for the
 * stored context and applies the user id from the last SetUserId call, which is null until that
 * call. It then puts its arguments into a Bundle as string entries and logs that Bundle under the
 * trackingId passed to the constructor, which serves as the event name. Timing returns a Timing
 * object whose callback forwards the measured value to SendTiming.
 */
using Android.Content;
using Android.OS;
using Firebase.Analytics;
using PelriRia.MobileApp.Business.Analytics;

namespace PelriRia.MobileApp.Android
{
	public class FirebaseServices : IAnalyticService
	{
		private readonly Context ctx;
		private readonly string trackingId;
		private string userId;

		public FirebaseServices(Context ctx, string trackingId)
		{
			this.ctx = ctx;
			this.trackingId = trackingId;
		}

		public void SendEvent(string category, string name, string label, long value)
		{
			var analytics = FirebaseAnalytics.GetInstance(ctx);
			analytics.SetUserId(userId);
			var bundle = new Bundle();
			bundle.PutString("category", category);
			bundle.PutString("name", name);
			bundle.PutString("label", label);
			// The long is stored as text, so a value of 1500 is sent as the string "1500" rather
			// than as a number.
			bundle.PutString("value", value.ToString());
			analytics.LogEvent(trackingId, bundle);
		}

		/// <summary>
		/// Builds the same keys and event name as SendEvent, so a timing and an event with equal
		/// arguments produce identical log entries.
		/// </summary>
		public void SendTiming(string category, string name, string label, long value)
		{
			var analytics = FirebaseAnalytics.GetInstance(ctx);
			analytics.SetUserId(userId);
			var bundle = new Bundle();
			bundle.PutString("category", category);
			bundle.PutString("name", name);
			bundle.PutString("label", label);
			bundle.PutString("value", value.ToString());
			analytics.LogEvent(trackingId, bundle);
		}

		public void SendView(string screenName)
		{
			var analytics = FirebaseAnalytics.GetInstance(ctx);
			analytics.SetUserId(userId);
			var bundle = new Bundle();
			bundle.PutString("screenName", screenName);
			analytics.LogEvent(trackingId, bundle);
		}

		public void SetUserId(string userId)
		{
			this.userId = userId;
		}

		public Timing Timing(string category, string name, string label)
		{
			// The lambda captures category, name and label, so each later report from the Timing
			// object reuses them with only the value changing.
			return new Timing((long t) =>
			{
				this.SendTiming(category, name, label, t);
			});
		}
	}
}
