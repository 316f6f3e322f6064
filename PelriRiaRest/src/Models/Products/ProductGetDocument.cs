/*
 * A product document given as a list of its formats.
 */
using System.Collections.Generic;

namespace PelriRia.Rest.Models.Products
{
    public class ProductGetDocument
    {
        public IEnumerable<ProductGetDocumentFormat> Formats { get; set; }
    }
}
