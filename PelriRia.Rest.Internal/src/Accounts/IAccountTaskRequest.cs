/*
 * Account task operations: fetch one task by id, search with an input of filters, and create or
 * update. Create and update take the same AccountTaskUpdateInput and return AccountTaskOutput.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Accounts.Models;
using System.Net.Http;

namespace PelriRia.Rest.Internal.Accounts
{
    public interface IAccountTaskRequest : IPelriRiaRequest
    {
        Task<AccountTaskOutput> GetByIdAsync(int taskId);
        Task<IEnumerable<AccountTaskOutput>> SearchAsync(AccountTaskSearchInput input);
        Task<AccountTaskOutput> UpdateAsync(AccountTaskUpdateInput input);
        Task<AccountTaskOutput> CreateAsync(AccountTaskUpdateInput input);
    }
}
