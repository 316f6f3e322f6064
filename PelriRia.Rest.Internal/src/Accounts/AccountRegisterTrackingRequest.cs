/*
 * Reads and writes an account's register tracking through one route pattern: GET returns the
 * stored model, and POST sends an AccountRegisterTrackingInputModel.
 */
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Accounts.Models.v1;

namespace PelriRia.Rest.Internal.Accounts
{
    public class AccountRegisterTrackingRequest : PelriRiaRequest, IAccountRegisterTrackingRequest
    {
        public AccountRegisterTrackingRequest(System.Func<DisposableClient> clientFactory, string authorizeToken)
            : base(clientFactory, authorizeToken)
        {

        }

        public Task<AccountRegisterTrackingModel> GetAccountRegisterTrackingModelById(int id)
        {
            var route = "api/v1/accounts/{id}/register-trackings";
            // Account id 7 gives api/v1/accounts/7/register-trackings, the same route
            // SetAccountRegisterTrackingAsync posts to.
            route = route.Replace("{id}", id.ToString());
            return this.GetAsync<AccountRegisterTrackingModel>(route);
        }

        public Task SetAccountRegisterTrackingAsync(int id, AccountRegisterTrackingInputModel input)
        {
            var route = "api/v1/accounts/{id}/register-trackings";
            route = route.Replace("{id}", id.ToString());
            return this.PostAsync(route, input);
        }
    }
}
