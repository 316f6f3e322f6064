/*
 * Converts product-page navigation state to and from JSON text. Serialization accepts only
 * DefaultProductNavigation and stores its products, count and position. Deserialization always
 * rebuilds a DefaultProductNavigation from the stored products and reloads offline and favorite
 * status from the data gateway.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.Infrastructure.Helpers;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.Infrastructure.Serialization;

namespace PelriRia.MobileApp.ProductPage.Navigation
{
    public class ProductPageNavigateSerializer : ITextSerializer
    {
        private readonly IModelDataGateway dataGateway;

        public ProductPageNavigateSerializer(IModelDataGateway dataGateway)
        {
            this.dataGateway = dataGateway;
        }

        public object Deserialize(string text)
        {
            return Deserialize<IProductPageNavigate>(text);
        }

        public T Deserialize<T>(string json) where T : class
        {
            var state = json.FromJson<ProductPageNavigateState>();

            var navigation = new DefaultProductNavigation(state.Products, dataGateway.Offlines, dataGateway.Favorites);
            // Called only to restore Position; the returned page model is discarded. An
            // out-of-range stored position throws here.
            navigation.GetPageModelAsync(state.Position);
            // Yields null when DefaultProductNavigation cannot be cast to T.
            return ( navigation as T);
        }

        static string SerializeDefaultProductNavigation(DefaultProductNavigation defaultProductNavigation)
        {
            var state = new ProductPageNavigateState();
            state.Type = "default";
            state.Products = defaultProductNavigation.Products.ToList();
            state.Count = defaultProductNavigation.Count;
            state.Position = defaultProductNavigation.Position;

            return state.ToJson();
        }

        /// <summary>
        /// The type parameter is named IProductPageNavigate, so inside this method that name means
        /// the generic argument, not the interface. Any other implementation, such as
        /// ActionProductNavigation, throws.
        /// </summary>
        public string Serialize<IProductPageNavigate>(IProductPageNavigate productPageNavigate) where IProductPageNavigate : class
        {
            var d = productPageNavigate as DefaultProductNavigation;

            if (d != null)
                return SerializeDefaultProductNavigation(d);

            
            throw new InvalidOperationException("Cannot serialize productPageNavigate");
        }

        private class ProductPageNavigateState
        {
            public string Type { get; set; }

            public List<ProductModel> Products { get; set; }

            public int Count { get; set; }

            public int Position { get; set; }
            
        }
    }
}
