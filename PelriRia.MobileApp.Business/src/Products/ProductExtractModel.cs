/*
 * Lists the file extensions offered for a product's extract.
 */
using System.Collections.Generic;

namespace PelriRia.MobileApp.Business.Products
{
    public class ProductExtractModel
    {
        public List<string> Extensions { get; set; }
    }
}
