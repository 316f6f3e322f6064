/*
 * Declares the in-app purchase payment calls. Four of them take a store receipt string: paying,
 * checking status, reading receipt information and finding the matching subscription. The status
 * and pay calls for Google Play take a purchase input model instead.
 */
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Subscriptions.Models.v1;
using PelriRia.Rest.Internal.Subscriptions.Models.v2;

namespace PelriRia.Rest.Internal.Subscriptions
{
    internal interface IInAppPurchasePaymentRequest : IPelriRiaRequest
    {
        Task<InAppPurchasePayModel> PayAsync(int id, string receipt);

        Task<ReceiptStatus> StatusAsync(string receipt);

        Task<InAppPurchaseReceiptInfoModel> InfosAsync(string receipt);

        Task<SubscriptionModelV2> CorrespondingSubscriptionsAsync(string receipt);

        Task<GooglePlayPaymentStatusModel> GooglePlayStatusAsync(GooglePlayPurchaseInputModel input);

        Task<GooglePlayPayOutputModel> GooglePlayPayAsync(int id, GooglePlayPurchaseInputModel input);
    }
}
