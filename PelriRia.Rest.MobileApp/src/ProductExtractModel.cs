/*
 * Describes a product's extract: its id and its list of extensions.
 */
using System.Collections.Generic;

namespace PelriRia.Rest.MobileApp.Models
{
    public class ProductExtractModel
    {
        public int Id { get; set; }
        public List<string> Extensions { get; set; }
    }
}
