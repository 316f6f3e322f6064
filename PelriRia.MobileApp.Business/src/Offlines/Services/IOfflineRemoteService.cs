/*
 * Reads an account's offline items from the server and uploads a batch of offline events for that
 * account.
 */
namespace PelriRia.MobileApp.Business.Offlines.Services
{
using System.Collections.Generic;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Accounts;

public interface IOfflineRemoteService
{
    Task<IEnumerable<OfflineModel>> GetOfflinesAsync(CurrentAccountModel account);
    Task PutOfflinesAsync(CurrentAccountModel account, IEnumerable<OfflineEvent> events);
}
}
