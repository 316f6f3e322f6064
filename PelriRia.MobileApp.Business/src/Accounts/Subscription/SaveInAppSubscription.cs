/*
 * Payload that CreateSubscriptionGooglePlayAsync posts, holding the platform name plus purchase
 * token, purchase id and product id.
 */
namespace PelriRia.MobileApp.Business.Accounts.Subscription
{
    public class SaveInAppSubscription
    {
        /// <summary>
        /// Should be GooglePlay
        /// </summary>
        public string Platform { get; set; }
        public string PurchaseToken { get; set; }
        public string PurchaseId { get; set; }
        public string ProductId { get; set; }
    }
}
