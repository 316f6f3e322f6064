/*
 * A tag type with no members; it carries no data.
 */
namespace PelriRia.Rest.Models.Products
{
    public class ProductGetTag
    {
    }
}
