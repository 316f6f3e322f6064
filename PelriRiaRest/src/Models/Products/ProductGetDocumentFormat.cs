/*
 * One format of a document, named by its extension, with a list of properties.
 */
using System.Collections.Generic;

namespace PelriRia.Rest.Models.Products
{
    public class ProductGetDocumentFormat
    {
        public string Extension { get; set; }

        public IEnumerable<ProductGetDocumentFormatProperty> Properties { get; set; }
    }
}
