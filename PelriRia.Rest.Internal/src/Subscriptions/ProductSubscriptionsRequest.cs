/*
 * Price lookups for subscription products against BaseUrl, for public, rental and rental-by-page
 * prices. Each kind has a single form that puts the id in the route and a batch form that posts
 * the id list as the body. Every call goes through the base class with the factory's clients and
 * the token.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Subscriptions.Models.v1;

namespace PelriRia.Rest.Internal.Subscriptions
{
    /// <summary>
    /// Product prices: one product by id in the path, several by their ids posted as the body.
    /// </summary>
    public class ProductSubscriptionsRequest : PelriRiaRequest, IProductSubscriptionsRequest
    {
        public ProductSubscriptionsRequest(string baseUrl, Func<DisposableClient> clientFactory, string autorizationToken) : base(clientFactory, autorizationToken)
        {
            this.BaseUrl = baseUrl;
        }

        public Task<decimal?> GetPublicPriceAsync(int id)
        {
            // For id 42 the {id} placeholder in the route becomes 42; a route without the
            // placeholder is sent unchanged.
            return GetAsync<decimal?>(InternalApiUrls.SubscriptionProductGetPublicPrice.Replace("{id}", id.ToString()));
        }

        public Task<IEnumerable<PublicPriceModel>> GetPublicPricesAsync(IEnumerable<int> ids)
        {
            // The ids sequence itself is the body, and nothing here checks it, so an empty
            // sequence still goes out as a call.
            return PostWithEnumerableResultAsync<PublicPriceModel>(InternalApiUrls.SubscriptionProductGetPublicPrices, ids);
        }

        public Task<decimal?> GetRentalPriceAsync(int id)
        {
            return GetAsync<decimal?>(InternalApiUrls.SubscriptionProductGetRentalPrice.Replace("{id}", id.ToString()));
        }

        public Task<IEnumerable<RentalPriceModel>> GetRentalPricesAsync(IEnumerable<int> ids)
        {
            return PostWithEnumerableResultAsync<RentalPriceModel>(InternalApiUrls.SubscriptionProductGetRentalPrices, ids);
        }

        public Task<decimal?> GetRentalPriceByPageAsync(int id)
        {
            return GetAsync<decimal?>(InternalApiUrls.SubscriptionProductGetRentalPriceByPage.Replace("{id}", id.ToString()));
        }

        public Task<IEnumerable<RentalPriceModel>> GetRentalPricesByPageAsync(IEnumerable<int> ids)
        {
            return PostWithEnumerableResultAsync<RentalPriceModel>(InternalApiUrls.SubscriptionProductGetRentalPricesByPage, ids);
        }
    }
}
