/*
 * An offer described only by its type name.
 */
namespace PelriRia.Rest.Models.Products
{
    public class ProductGetOfferModel
    {
        public string OfferTypeName { get; set; }
    }
}
