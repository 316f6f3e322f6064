/*
 * Search criteria posted by TagsRequest.Search: text, an optional path id, and take and skip for
 * paging.
 */
namespace PelriRia.Rest.Internal.Tags.Models
{
    public class SearchTagInputModel
    {
        public string Search { get; set; }

        public int? PathId { get; set; }

        public int Take { get; set; }

        public int Skip { get; set; }
    }
}
