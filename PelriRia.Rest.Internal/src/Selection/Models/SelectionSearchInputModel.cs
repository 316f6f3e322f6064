/*
 * Search body for selections. The constructor starts all four filter lists empty instead of null,
 * so callers can add ids, theme ids, category ids or tags directly.
 */
using System.Collections.Generic;

namespace PelriRia.Rest.Internal.Selection.Models
{
    public class SelectionSearchInputModel
    {
        public SelectionSearchInputModel()
        {
            id = new List<string>();
            theme_id = new List<int>();
            category_id = new List<int>();
            tags = new List<string>();
        }

        public List<string> id { get; set; }
        public List<int> theme_id { get; set; }
        public List<int> category_id { get; set; }
        public List<string> tags { get; set; }
    }
}
