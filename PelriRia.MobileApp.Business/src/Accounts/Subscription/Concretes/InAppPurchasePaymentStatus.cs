/*
 * Lists the outcomes of an in-app purchase payment: success, receipt conflicts, or error.
 */
namespace PelriRia.MobileApp.Business.Accounts.Subscription.Concretes
{
public enum InAppPurchasePaymentStatus
{
    OK,
    ReceiptAlreadyUse,
    ReceiptAttachedToAnotherAccount,
    Error
}
}
