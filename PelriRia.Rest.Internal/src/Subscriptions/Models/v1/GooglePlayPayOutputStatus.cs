/*
 * Enumerates Google Play pay results. OK is 0 and so is the default, and the four members match
 * the first four of InAppPurchasePaymentStatus in name and value.
 */
namespace PelriRia.Rest.Internal.Subscriptions.Models.v1
{
	public enum GooglePlayPayOutputStatus
	{
		OK,
		ReceiptAlreadyUse,
		ReceiptAttachedToAnotherAccount,
		Error
	}
}
