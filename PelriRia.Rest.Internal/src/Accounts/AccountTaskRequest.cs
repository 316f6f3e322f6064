/*
 * Wraps the account-task endpoints: fetch one task by id, search with a POST whose body is the
 * search input, and create or update with POSTs to separate routes. Both writes take
 * AccountTaskUpdateInput and return the resulting task. Each method opens a DisposableClient in a
 * using block and awaits the inherited helper inside it, so that client is disposed only after the
 * call completes.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PelriRia.Rest.Internal.Accounts
{
    public class AccountTaskRequest : PelriRiaRequest, IAccountTaskRequest
    {

        public AccountTaskRequest(System.Func<DisposableClient> clientFactory, string autorizationToken)
            : base(clientFactory, autorizationToken)
        {

        }

        public async Task<Models.AccountTaskOutput> GetByIdAsync(int taskId)
        {
            using (var dclient = this.CreateClient())
            {
                var client = dclient.Client;
                // Task id 12 gives api/v1/account-task/12.
                var route = "api/v1/account-task/{id}".Replace("{id}", taskId.ToString());
                return await this.GetAsync<Models.AccountTaskOutput>(route).ConfigureAwait(false);
            }
        }

        public async Task<IEnumerable<Models.AccountTaskOutput>> SearchAsync(Models.AccountTaskSearchInput input)
        {
            using (var dclient = this.CreateClient())
            {
                var client = dclient.Client;
                var route = "api/v1/account-task/search";
                // The search criteria go in a POST body rather than a query string, and a list is
                // read back.
                return await this.PostWithEnumerableResultAsync<Models.AccountTaskOutput>(route, input).ConfigureAwait(false);
            }
        }

        public async Task<Models.AccountTaskOutput> UpdateAsync(Models.AccountTaskUpdateInput input)
        {
            using (var dclient = this.CreateClient())
            {
                var client = dclient.Client;
                var route = "api/v1/account-task/update";
                return await this.PostWithResultAsync<Models.AccountTaskOutput>(route, input).ConfigureAwait(false);
            }
        }

        public async Task<Models.AccountTaskOutput> CreateAsync(Models.AccountTaskUpdateInput input)
        {
            using (var dclient = this.CreateClient())
            {
                var client = dclient.Client;
                // Takes the same input type as UpdateAsync; only the route differs between
                // creating and updating.
                var route = "api/v1/account-task/create";
                return await this.PostWithResultAsync<Models.AccountTaskOutput>(route, input).ConfigureAwait(false);
            }
        }
    }
}
