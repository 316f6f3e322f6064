/*
 * Lists the Google Play payment outcomes, with the same members as the in-app purchase status.
 */
namespace PelriRia.MobileApp.Business.Accounts.Subscription
{
public enum GooglePlayPayStatus
{
    OK,
    ReceiptAlreadyUse,
    ReceiptAttachedToAnotherAccount,
    Error
}
}
