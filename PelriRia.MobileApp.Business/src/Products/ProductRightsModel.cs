/*
 * Links a product and a user with an integer rights level.
 */
namespace PelriRia.MobileApp.Business.Products
{
    public class ProductRightsModel
    {
        public int ProductId { get; set; }
        public int UserId { get; set; }
        public int Level { get; set; }
    }
}
