/*
 * Bus command carrying the product to add to favorites; the product is set once in the constructor
 * and exposed read-only.
 */
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.Business.Favorites.Commands
{
    public class AddFavorite : BusCommand
    {
        private readonly ProductModel product;

        public AddFavorite(ProductModel product)
        {
            this.product = product;
        }

        public ProductModel Product => product;
    }
}
