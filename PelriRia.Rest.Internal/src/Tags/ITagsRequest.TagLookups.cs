/*
 * Declares the asynchronous tag lookup contract, extending IPelriRiaRequest, with reads by
 * tag-type id or tag id and a search driven by an input model.
 */
namespace PelriRia.Rest.Internal.Tags
{
    using System.Collections.Generic;
    using System.Net.Http;
    using System.Threading.Tasks;
    using PelriRia.Rest.Internal.Tags.Models;

    public interface ITagsRequest : IPelriRiaRequest
    {
        Task<IEnumerable<GetTagDetailOutputModel>> GetByTagTypeIdAsync(int id);

        Task<GetTagDetailOutputModel> GetByIdAsync(int id);

        Task<SearchTagOutputModel> Search(SearchTagInputModel input);
    }
}
