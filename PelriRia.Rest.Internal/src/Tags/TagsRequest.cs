/*
 * Reads tags by id or by tag type id and runs a tag search against the api/v1/tags endpoints. Each
 * method builds its path and awaits one base helper, either GetAsync, GetEnumerableAsync or
 * PostWithResultAsync, inside a using block over a client from CreateClient. The constructor takes
 * no base URL and leaves BaseUrl as the base class has it.
 */
using System;
using PelriRia.Rest.Internal.Tags.Models;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace PelriRia.Rest.Internal.Tags
{
    public class TagsRequest : PelriRiaRequest, ITagsRequest
    {
        public TagsRequest(Func<DisposableClient> clientFactory, string autorizationToken) : base(clientFactory, autorizationToken)
        {
        }

        //GetTagByIdAsync
        public async Task<GetTagDetailOutputModel> GetByIdAsync(int id)
        {
            using (var dclient = CreateClient())
            {
                var client = dclient.Client;
                // id 9 gives api/v1/tags/byId/9; unlike the subscription paths, these start with
                // api/.
                var url = $"api/v1/tags/byId/{{id}}".Replace("{id}", id.ToString());

                return await this.GetAsync<GetTagDetailOutputModel>(url).ConfigureAwait(false);
            }
        }

        //GetTags by typeId
        public async Task<IEnumerable<GetTagDetailOutputModel>> GetByTagTypeIdAsync(int id)
        {
            using (var dclient = CreateClient())
            {
                var client = dclient.Client;
                var url = $"api/v1/tags/byTypeId/{{id}}".Replace("{id}", id.ToString());

                return await this.GetEnumerableAsync<GetTagDetailOutputModel>(url).ConfigureAwait(false);
            }
        }

        //SearchTags
        public async Task<SearchTagOutputModel> Search(SearchTagInputModel input)
        {
            using (var dclient = CreateClient())
            {
                var client = dclient.Client;
                var url = $"api/v1/tags/search";

                return await this.PostWithResultAsync<SearchTagOutputModel>(url, input).ConfigureAwait(false);
            }
        }
    }
}
