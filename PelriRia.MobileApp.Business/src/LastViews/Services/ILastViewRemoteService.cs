/*
 * Reads an account's last viewed items from the server and uploads a batch of view events for that
 * account.
 */
namespace PelriRia.MobileApp.Business.LastViews.Services
{
using System.Collections.Generic;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Accounts;

public interface ILastViewRemoteService
{
    Task<IEnumerable<LastViewModel>> GetLastViewedAsync(CurrentAccountModel account);
    Task PutLastViewed(CurrentAccountModel account, IEnumerable<ViewEvent> vevents);
}
}
