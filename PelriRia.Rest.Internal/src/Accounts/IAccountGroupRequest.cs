/*
 * Lists groups and adds an account to a group, with both the account and the group identified by
 * an integer id.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Accounts.Models.v1;

namespace PelriRia.Rest.Internal.Accounts
{
    public interface IAccountGroupRequest : IPelriRiaRequest
    {
        Task<IEnumerable<GroupModel>> GetGroupsAsync();
        Task AddAccountToGroupAsync(int accountId, int groupId);
    }
}
