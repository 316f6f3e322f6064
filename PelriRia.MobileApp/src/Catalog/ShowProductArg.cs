/*
 * Carries the parameters for showing or listing products, with snake_case property names. The
 * constructor sets excluded_theme_id and product_ids to empty sequences, so those two start
 * non-null, while excluded_category_id and tags_id start null and the nullable ids start unset.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelriRia.MobileApp.Catalog
{
    public sealed class ShowProductArg
    {
        public ShowProductArg()
        {
            excluded_theme_id = Enumerable.Empty<int>();
            product_ids = Enumerable.Empty<int>();
        }

        public bool is_adult_content { get; set; }
        public int product_id { get; set; }
        public IEnumerable<int> product_ids { get; set; }
        public int? theme_id { get; set; }
        public int skip { get; set; }
        public int take { get; set; }
        public int? category_id { get; set; }
        public int? language_id { get; set; }
        public string quicksearch { get; set; }
        public string offer_type { get; set; }
        public string sort { get; set; }
        public IEnumerable<int> excluded_theme_id { get; set; }
        public IEnumerable<int> excluded_category_id { get; set; }
        public IEnumerable<int> tags_id { get; set; }
    }
}
