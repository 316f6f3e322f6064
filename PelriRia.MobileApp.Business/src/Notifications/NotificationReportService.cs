/*
 * Reports push-notification events to the internal service and keeps local lists of handled
 * notification ids. Each Send method builds its endpoint under Config.GetInternalServiceUrl, so
 * ServiceMockingUrl redirects it too. It then fills in the user id, serializes a
 * NotificationReportModel and posts it as JSON. A non-success status throws an exception holding
 * the reason phrase and response body, and that exception reaches the caller. The Cache methods
 * keep a JSON array of ids in SecureStorage under a key chosen by the caller.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Helpers;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace PelriRia.MobileApp.Business.Notifications
{
	public static class NotificationReportService
	{
		public static async Task SendNotificationReceived(DevicePlatform devicePlatform, string notificationId, string userId = null)
		{
			var url = Config.GetInternalServiceUrl() + "/v1/pushNotifications/notificationReceived";

			var body = ConstructBody(devicePlatform, notificationId, await GetUserId(userId));

			await PostAsync(url, body);
		}

		public static async Task SendNotificationTapped(DevicePlatform devicePlatform, string notificationId, string userId = null)
		{
			var url = Config.GetInternalServiceUrl() + "/v1/pushNotifications/notificationTapped";

			var body = ConstructBody(devicePlatform, notificationId, await GetUserId(userId));

			await PostAsync(url, body);
		}

		public static async Task SendNotificationDismissed(DevicePlatform devicePlatform, string notificationId, string userId = null)
		{
			var url = Config.GetInternalServiceUrl() + "/v1/pushNotifications/notificationDismissed";

			var body = ConstructBody(devicePlatform, notificationId, await GetUserId(userId));

			await PostAsync(url, body);
		}

        private static async Task<string> GetUserId(string userId)
        {
            // Null or empty falls back to the id stored under Config.LastUserIdKey. That value may
            // itself be null, and it is then sent as null.
            if (string.IsNullOrEmpty(userId))
            {
                return await SecureStorage.GetAsync(Config.LastUserIdKey);
            }
            else
                return userId;
        }

        public static async Task CacheDismissedNotification(string notifId, string dismissedNotifKey)
        {
            string dismissedNotifs = await Xamarin.Essentials.SecureStorage.GetAsync(dismissedNotifKey);
            // The first id creates the list and later ids are appended without a duplicate check,
            // so caching "a", "b" and then "a" stores ["a","b","a"].
            if (string.IsNullOrEmpty(dismissedNotifs))
            {
                dismissedNotifs = JsonConvert.SerializeObject(new List<string> { notifId});
                await Xamarin.Essentials.SecureStorage.SetAsync(dismissedNotifKey, dismissedNotifs);
            }
            else
            {
                var dismissedNotifObj = JsonConvert.DeserializeObject<List<string>>(dismissedNotifs);
                dismissedNotifObj.Add(notifId);
                await Xamarin.Essentials.SecureStorage.SetAsync(dismissedNotifKey, JsonConvert.SerializeObject(dismissedNotifObj));
            }
        }

        /// <summary>
        /// The same read, append and write as CacheDismissedNotification, against the tapped key.
        /// </summary>
        public static async Task CacheTappedNotification(string notifId, string tappedNotifKey)
        {
            string tappedNotifs = await Xamarin.Essentials.SecureStorage.GetAsync(tappedNotifKey);
            if (string.IsNullOrEmpty(tappedNotifs))
            {
                tappedNotifs = JsonConvert.SerializeObject(new List<string> { notifId });
                await Xamarin.Essentials.SecureStorage.SetAsync(tappedNotifKey, tappedNotifs);
            }
            else
            {
                var tappedNotifObj = JsonConvert.DeserializeObject<List<string>>(tappedNotifs);
                tappedNotifObj.Add(notifId);
                await Xamarin.Essentials.SecureStorage.SetAsync(tappedNotifKey, JsonConvert.SerializeObject(tappedNotifObj));
            }
        }

        static string ConstructBody(DevicePlatform devicePlatform, string notificationId, string userId)
		{
			// Any platform other than Android is reported as iOS.
			var platform = (devicePlatform == DevicePlatform.Android) ? "Android" : "iOS";

			// DateReported uses local time, not UTC.
			var model = new NotificationReportModel
			{
				Platform = platform,
				NotificationId = notificationId,
				UserId = userId,
				DateReported = DateTime.Now
			};

			var json = JsonConvert.SerializeObject(model);

			return json;
		}

		static async Task PostAsync(string url, string body)
		{
			// A client is created and disposed for each post.
			using (var httpClient = new HttpClient())
			{
				var result = await httpClient.PostAsync(url, new StringContent(body, Encoding.UTF8, "application/json"));

				if (!result.IsSuccessStatusCode)
				{
					// The message starts with a space, followed by the reason phrase and the full
					// response body.
					string message = " " + result.ReasonPhrase + ". Content: " + await result.Content.ReadAsStringAsync();
					throw new Exception(message);
				}
			}
		}
	}
}
