/*
 * Declares in-app purchase calls for store receipts: one pays for an id with a receipt string,
 * three read its status, details or matching subscription, and two Google Play calls take a
 * GooglePlayPurchaseInputModel instead of a receipt string.
 */
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Subscriptions.Models.v1;
using PelriRia.Rest.Internal.Subscriptions.Models.v2;

namespace PelriRia.Rest.Internal.Subscriptions
{
	public interface IInAppPurchasePaymentRequest : IPelriRiaRequest
	{
		Task<InAppPurchasePayModel> PayAsync(int id, string receipt);

		/// <summary>
		/// Returns the v1 ReceiptStatus enum, whose members are OK, Canceled and Expired.
		/// </summary>
		Task<ReceiptStatus> StatusAsync(string receipt);

		Task<InAppPurchaseReceiptInfoModel> InfosAsync(string receipt);

		Task<SubscriptionModelV2> CorrespondingSubscriptionsAsync(string receipt);

		Task<GooglePlayPaymentStatusModel> GooglePlayStatusAsync(GooglePlayPurchaseInputModel input);
		
		Task<GooglePlayPayOutputModel> GooglePlayPayAsync(int id, GooglePlayPurchaseInputModel input);
	}
}
