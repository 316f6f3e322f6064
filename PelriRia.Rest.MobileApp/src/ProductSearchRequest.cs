/*
 * Carries the filters SearchAsync posts: free text, product ids, theme and category with their
 * exclusions, tags, offer types and an adult-content flag, plus sort keys and a skip and take
 * paging window.
 */
using System.Collections.Generic;
namespace PelriRia.Rest.MobileApp.Models
{
    public class ProductSearchRequest
    {
        public string QuickSearch { get; set; }

        public List<int> ProductIds { get; set; }

        public int? ThemeId { get; set; }

        public IEnumerable<string> OfferTypes { get; set; }

        public bool IsAdultContent { get; set; }

        public IEnumerable<int> ExcludedThemeId { get; set; }

        public IEnumerable<string> Sort { get; set; }

        public int Skip { get; set; }

        public int Take { get; set; }

        public IEnumerable<int> ExcludedCategoryId { get; set; }

        public int? CategoryId { get; set; }

        public IEnumerable<int> TagsId { get; set; }
    }
}
