/*
 * Searches selections by posting a SelectionSearchInputModel to api/v1/selection/search and
 * returning the SelectionSearchOutputModel from PostWithResultAsync. Its await has no
 * ConfigureAwait(false), so it resumes on the captured context.
 */
using System;
using System.Threading.Tasks;

using PelriRia.Rest.Internal.Selection;
using PelriRia.Rest.Internal.Selection.Models;


namespace PelriRia.Rest.Internal.Products
{
    public class SelectionRequest : PelriRiaRequest, ISelectionRequest
    {
        public SelectionRequest(Func<DisposableClient> clientFactory, string autorizationToken)
            : base(clientFactory, autorizationToken)
        {

        }

        public async Task<SelectionSearchOutputModel> SearchAsync(SelectionSearchInputModel input)
        {
            var url = "api/v1/selection/search";

            var output = await this.PostWithResultAsync<SelectionSearchOutputModel>(url, input);
            return output;
        }
    }
}
