/*
 * A bus command whose product is passed to the constructor and exposed only through a read-only
 * property, so it cannot be replaced afterwards.
 */
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.MobileApp.Business.Products;

namespace PelriRia.MobileApp.Business.Offlines.Commands
{
    public class AddOffline : BusCommand
    {
        private readonly ProductModel product;

        public AddOffline(ProductModel product)
        {
            this.product = product;
        }

        public ProductModel Product
        {
            get { return product; }
        }
    }
}
