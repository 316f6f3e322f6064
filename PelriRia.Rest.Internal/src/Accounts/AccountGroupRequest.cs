/*
 * Adds an account to a group and lists groups, using the inherited POST and GET helpers with
 * routes built from placeholders.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Accounts.Models.v1;

namespace PelriRia.Rest.Internal.Accounts
{
    public class AccountGroupRequest : PelriRiaRequest, IAccountGroupRequest
    {


        public AccountGroupRequest(Func<DisposableClient> clientFactory, string autorizationToken)
            : base(clientFactory, autorizationToken)
        {

        }

        public Task AddAccountToGroupAsync(int accountId, int groupId)
        {
            using (var client = this.CreateClient())
            {

                var httpClient = client.Client;
                // For accountId 5 and groupId 2 the route is api/v1/accounts/groups/5/2; the ids
                // travel in the path, and the POST body is an empty anonymous object.
                var route = "api/v1/accounts/groups/{accountId}/{groupId}";
                route = route.Replace("{accountId}", accountId.ToString())
                            .Replace("{groupId}", groupId.ToString());

                return this.PostAsync(route, new { });

            }
        }

        public Task<IEnumerable<GroupModel>> GetGroupsAsync()
        {
            var route = "api/v1/accounts/groups";
            return this.GetEnumerableAsync<GroupModel>(route);
        }

    }
}
