/*
 * Wraps the account bookmark endpoints of the API. Each method builds a route under
 * api/v1/accounts/bookmarks and hands it to a request helper inherited from PelriRiaRequest, which
 * makes the HTTP call with the token given at construction. Routes that need an id get it by
 * replacing a placeholder in the route text.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Accounts.Models.v1;

namespace PelriRia.Rest.Internal.Accounts
{
    internal class AccountBookmarkRequest : PelriRiaRequest, IAccountBookmarksRequest
    {
        public AccountBookmarkRequest( 
                                    System.Func<DisposableClient> clientFactory, string autorizationToken)
            : base(clientFactory,  autorizationToken)
        {

        }

        public async Task DeleteBookmarkAsync(int id)
        {
            // For id 42 the route becomes api/v1/accounts/bookmarks/42, the same route that
            // GetBookmarkByIdAsync reads.
            var route = "api/v1/accounts/bookmarks/{id}".Replace("{id}", id.ToString());
            await this.DeleteAsync(route); 
        }

        public async Task<IEnumerable<AccountBookmarkModel>> GetBookmarksAsync()
        {
            var route =  "api/v1/accounts/bookmarks";
            return await this.GetEnumerableAsync<AccountBookmarkModel>(route);
        }

        public async Task<AccountBookmarkModel> GetBookmarkByIdAsync(int id)
        {
            var route = "api/v1/accounts/bookmarks/{id}".Replace("{id}", id.ToString());
            return await this.GetAsync<AccountBookmarkModel>(route);
        }

        public async Task<IEnumerable<AccountBookmarkModel>> GetBookmarksByProductAsync(int productId)
        {
            
            var route = "api/v1/accounts/bookmarks/product/{productId}".Replace("{productId}", productId.ToString());
            return await this.GetEnumerableAsync<AccountBookmarkModel>(route);
        }

        /// <summary>
        /// Creating and updating share one POST to the collection route with the bookmark as body,
        /// and the response is read back as a bookmark model.
        /// </summary>
        public async Task<AccountBookmarkModel> UpsertBookmarkAsync(AccountBookmarkModel bookmark)
        {
            var route = "api/v1/accounts/bookmarks";
            return await this.PostWithResultAsync<AccountBookmarkModel>(route, bookmark);
        }
    }
}
