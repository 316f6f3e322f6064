/*
 * Product and notification ids, both strings, stored as JSON while a product-page open is pending.
 */
namespace PelriRia.Mobile.ViewModels.Models
{
    public class PendingOpenProductNotificationModel
    {
        public string NotificationId { get; set; }
        public string ProductId { get; set; }

        public PendingOpenProductNotificationModel()
        {
        }
    }
}
