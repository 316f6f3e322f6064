namespace PelriRia.MobileApp.Business.Accounts.Subscription.Concretes
{
    /// <summary>
    /// Server reply to an App Store receipt. The two "already used" fields describe a receipt that
    /// was already used elsewhere.
    /// </summary>
    public class InAppPurchasePayModel
    {
        /// <summary>
        /// Receipt is valid or not
        /// </summary>
        public bool IsValid { get; set; }
        /// <summary>
        /// Status of the request payment
        /// </summary>
        public InAppPurchasePaymentStatus Status { get; set; }
        /// <summary>
        /// Id of the order
        /// </summary>
        public int? ReceiptAlreadyUsedOnOrderId { get; set; }
        /// <summary>
        /// Account name who already have attached receipt
        /// </summary>
        public string ReceiptAlreadyAttachedOnAccountEmail { get; set; }
    }
}
