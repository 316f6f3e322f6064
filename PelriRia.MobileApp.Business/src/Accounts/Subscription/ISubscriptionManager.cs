/*
 * Checks the current account's subscription and additional rights, and sends a base64-encoded
 * iTunes receipt.
 */
namespace PelriRia.MobileApp.Business.Accounts.Subscription
{
using System.Threading.Tasks;
using PelriRia.Rest.MobileApp.Models;
public interface ISubscriptionManager
{
    Task<bool> IsCurrentAccountSubscriber();
    Task<AdditionnalRightsModel> GetCurrentAccountAdditionnalRight();
    Task SendItunesReceiptId(string base64Receipt);
}
}
