/*
 * Top node of a tree: it holds Id, Name, Label and TagTypeId, and its Children are TagPathOutput
 * nodes that nest recursively.
 */
using System.Collections.Generic;

namespace PelriRia.Rest.Internal.Catalog.Models
{
    public class UserPathOutput
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Label { get; set; }
        public int TagTypeId { get; set; }
        /// <summary>
        /// Left null unless it is set; each child can have its own Children.
        /// </summary>
        public IEnumerable<TagPathOutput> Children { get; set; }
    }
}
