/*
 * Has the same first four members and values as GooglePlayPayOutputStatus, plus ReceiptExpired as
 * 4; OK at 0 is the default.
 */
namespace PelriRia.Rest.Internal.Subscriptions.Models.v1
{
	public enum InAppPurchasePaymentStatus
	{
		OK,
		ReceiptAlreadyUse,
		ReceiptAttachedToAnotherAccount,
		Error,
        ReceiptExpired
	}
}
