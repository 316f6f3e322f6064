/*
 * Declares tag lookups by id and by tag type id, plus a paged text search that posts a
 * SearchTagInputModel and gets back tags with a total count.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Tags.Models;

namespace PelriRia.Rest.Internal.Tags
{
    public interface ITagsRequest : IPelriRiaRequest
    {
        Task<GetTagDetailOutputModel> GetByIdAsync(int id);

        Task<IEnumerable<GetTagDetailOutputModel>> GetByTagTypeIdAsync(int id);

        Task<SearchTagOutputModel> Search(SearchTagInputModel input);
    }
}
