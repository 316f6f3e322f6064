/*
 * A tree node: Children holds nodes of the same type, so nesting depth is unbounded.
 */
using System.Collections.Generic;

namespace PelriRia.Rest.Internal.Catalog.Models
{
    public class TagPathOutput
    {
        public int Id { get; set; }
        public string Label { get; set; }
        public string SearchValue { get; set; }
        /// <summary>
        /// Left null unless it is set, so code walking the tree must check for null.
        /// </summary>
        public IEnumerable<TagPathOutput> Children { get; set; }
    }
}
