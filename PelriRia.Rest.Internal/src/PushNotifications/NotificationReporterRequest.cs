/*
 * Reports push notification events (received, dismissed, tapped) to the API. Each public method
 * packs notification id, platform, user id and report date into request content through
 * GetContent, then passes it with its own path to the private Post. Post sends it through a client
 * from the factory. On a failure status, Post builds a message from the status code, reason phrase
 * and body, calls AddErrorsAsync and then throws. Unlike the requests that return null, these
 * calls therefore fault the returned task.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
namespace PelriRia.Rest.Internal.PushNotifications
{
    public class NotificationReporterRequest : PelriRiaRequest, INotificationReporterRequest
    {
        public NotificationReporterRequest(Func<DisposableClient> clientFactory, string authorizeToken) 
            : base(clientFactory, authorizeToken)
        {
        }

        public Task SendNotificationReceived(string notificationId, string userId, string platform, DateTime dateReported)
        {
            var url = $"api/v1/pushNotifications/notification-received";
            var content = this.GetContent(new
            {
                notificationId,
                platform,
                userId,
                dateReported
            });

            return Post(content, url);
        }

        public Task SendNotificationDismissed(string notificationId, string userId, string platform, DateTime dateReported)
        {
            var url = $"api/v1/pushNotifications/notification-dismissed";
            var content = this.GetContent(new
            {
                notificationId,
                platform,
                userId,
                dateReported
            });

            return Post(content, url);
        }

        /// <summary>
        /// The body is read before the status check so it can go into the exception message; a
        /// successful response is otherwise not used.
        /// </summary>
        private async Task Post(HttpContent content, string url)
        {
            // Create the HttpClient
            using (var ysClient = this.CreateClient())
            {
                var uri = this.GetUri(url);

                var response = await ysClient.Client.PostAsync(uri, content);
                var responseString = await response.Content.ReadAsStringAsync();

                if (! response.IsSuccessStatusCode)
                {
                    var message = "### An error occured while Initializing mobile user's info. \n" +
                        "StatusCode: " + response.StatusCode.ToString() + "\n" + 
                        "ErrorMessage: " + response.ReasonPhrase + "\n" +
                        "Content: " + responseString;

                    await this.AddErrorsAsync(response);

                    // The exception is raised only after AddErrorsAsync has completed.
                    throw new Exception(message);
                }
            }
        }

        public Task SendNotificationTapped(string notificationId, string userId, string platform, DateTime dateReported)
        {
            var url = $"api/v1/pushNotifications/notification-tapped";
            var content = this.GetContent(new
            {
                notificationId,
                platform,
                userId,
                dateReported
            });

            return Post(content, url);        }
    }
}
