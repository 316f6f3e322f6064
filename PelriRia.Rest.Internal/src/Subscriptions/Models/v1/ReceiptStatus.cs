/*
 * Implicit values are OK 0, Canceled 1 and Expired 2, so an unset ReceiptStatus reads as OK.
 */
namespace PelriRia.Rest.Internal.Subscriptions.Models.v1
{
	public enum ReceiptStatus
	{
		OK,
		Canceled,
		Expired
	}
}
