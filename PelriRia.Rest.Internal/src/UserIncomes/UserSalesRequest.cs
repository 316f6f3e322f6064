namespace PelriRia.Rest.Internal.UserIncomes
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Threading.Tasks;

    using PelriRia.Rest.Internal.UserIncomes.Models.v1;

#if DEBUG
#else
using PelriRia.Rest;
#endif

    /// <summary>
    /// Request for user sales
    /// </summary>
    internal class UserSalesRequest : PelriRiaRequest, IUserSalesRequest
    {
        /// <summary>
        /// Construct a user sales request
        /// </summary>
        /// <param name="baseUrl">The base url for the API</param>
        /// <param name="clientFactory">A factory for creating direct instance of http clients</param>
        /// <param name="autorizationToken">The token for authenticating the user</param>
        public UserSalesRequest(string baseUrl, Func<DisposableClient> clientFactory, string autorizationToken) : base(clientFactory, autorizationToken) => base.BaseUrl = baseUrl;


        /// <summary>
        /// Creates a sale for a user
        /// </summary>
        /// <param name="input"></param>
        public async Task PutAsync(UserSaleInput input)
        {
            using (var dclient = this.CreateClient())
            {
                var client = dclient.Client;
                const string path = "v1/sales";

                var entity = base.GetContent(input);
                var res = await client.PutAsync(base.GetUri(path), entity).ConfigureAwait(false);

                if (res.StatusCode != HttpStatusCode.OK)
                {
                    await base.AddErrorsAsync(res).ConfigureAwait(false);
                }

                return;
            }
        }

        /// <summary>
        /// Get user sales by dates
        /// </summary>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        /// <param name="skip"></param>
        /// <param name="take"></param>
        /// <returns></returns>
        public async Task<UserSaleOutput> GetUserSalesByDateBetweenAsync(DateTime begin, DateTime end, int skip = 0, int take = 50)
        {
            using (var dclient = this.CreateClient())
            {
                var client = dclient.Client;
                const string path = "v1/sales";

                var dictionary = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "begin", begin.ToString("u")},
                    { "end", end.ToString("u")},
                    { "skip", skip.ToString() },
                    { "take", take.ToString()}
                };

                var queryString = path + "?" + QueryStringHelper.ToQueryString(dictionary);

                var res = await client.GetAsync(base.GetUri(queryString)).ConfigureAwait(false);

                if (res.StatusCode != HttpStatusCode.OK)
                {
                    await base.AddErrorsAsync(res).ConfigureAwait(false);
                    return new UserSaleOutput { Count = -1, UserSales = Enumerable.Empty<UserSaleItemOutput>() };
                }

                return await base.GetObjectAsync<UserSaleOutput>(res.Content).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Get sales for a user and sale dates
        /// </summary>
        /// <param name="id"></param>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        /// <param name="skip"></param>
        /// <param name="take"></param>
        /// <returns></returns>
        public async Task<UserSaleOutput> GetUserSalesBySellerAndDateBetweenAsync(int id, DateTime begin, DateTime end, int skip = 0, int take = 50)
        {
            using (var dclient = this.CreateClient())
            {
                var client = dclient.Client;
                const string path = "v1/sales/by/sellers/{id}";
                var queryString = path.Replace("{id}", id.ToString());

                var dictionary = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "begin", begin.ToString("u")},
                    { "end", end.ToString("u")},
                    { "skip", skip.ToString() },
                    { "take", take.ToString()}
                };

                queryString = queryString + "?" + QueryStringHelper.ToQueryString(dictionary);

                var res = await client.GetAsync(base.GetUri(queryString)).ConfigureAwait(false);
                if (res.StatusCode != HttpStatusCode.OK)
                {
                    await base.AddErrorsAsync(res).ConfigureAwait(false);
                    return new UserSaleOutput { Count = -1, UserSales = Enumerable.Empty<UserSaleItemOutput>() };
                }

                return await base.GetObjectAsync<UserSaleOutput>(res.Content).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Get product sales for a user and sale dates
        /// </summary>
        /// <param name="id"></param>
        /// <param name="sort"></param>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        /// <param name="skip"></param>
        /// <param name="take"></param>
        /// <returns></returns>
        public async Task<UserSaleProductOutput> GetUserSaleProductsBySellerAndDateBetweenAsync(int id, UserSalesProductSort sort, DateTime begin, DateTime end, int skip = 0, int take = 50)
        {
            using (var dclient = this.CreateClient())
            {
                var client = dclient.Client;
                const string path = "v1/sales/by/sellers/{id}/products";
                var queryString = path.Replace("{id}", id.ToString());

                var dictionary = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "sort", sort.ToString() },
                    { "begin", begin.ToString("u")},
                    { "end", end.ToString("u")},
                    { "skip", skip.ToString() },
                    { "take", take.ToString()}
                };

                queryString = queryString + "?" + QueryStringHelper.ToQueryString(dictionary);

                var res = await client.GetAsync(base.GetUri(queryString)).ConfigureAwait(false);
                if (res.StatusCode != HttpStatusCode.OK)
                {
                    await base.AddErrorsAsync(res).ConfigureAwait(false);
                    return new UserSaleProductOutput { Count = -1, UserSaleProducts = Enumerable.Empty<UserSaleProductItemOutput>() };
                }

                return await base.GetObjectAsync<UserSaleProductOutput>(res.Content).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Get a sale for a product and sale dates
        /// </summary>
        /// <param name="id"></param>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        /// <param name="skip"></param>
        /// <param name="take"></param>
        /// <returns></returns>
        public async Task<UserSaleOutput> GetUserSalesByProductAndDateBetweenAsync(int id, DateTime begin, DateTime end, int skip = 0, int take = 50)
        {
            using (var dclient = this.CreateClient())
            {
                var client = dclient.Client;
                const string path = "v1/sales/by/products/{id}";
                var queryString = path.Replace("{id}", id.ToString());

                var dictionary = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "begin", begin.ToString("u")},
                    { "end", end.ToString("u")},
                    { "skip", skip.ToString() },
                    { "take", take.ToString()}
                };

                queryString = queryString + "?" + QueryStringHelper.ToQueryString(dictionary);

                var res = await client.GetAsync(base.GetUri(queryString)).ConfigureAwait(false);
                if (res.StatusCode != HttpStatusCode.OK)
                {
                    await base.AddErrorsAsync(res).ConfigureAwait(false);
                    return new UserSaleOutput { Count = -1, UserSales = Enumerable.Empty<UserSaleItemOutput>() };
                }

                return await base.GetObjectAsync<UserSaleOutput>(res.Content).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Get summary of sales for a user
        /// </summary>
        /// <param name="id"></param>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public async Task<UserSaleSummaryOutput> GetUserSaleSummaryBySellerAndDateBetweenAsync(int id, DateTime begin, DateTime end)
        {
            using (var dclient = this.CreateClient())
            {
                var client = dclient.Client;
                const string path = "v1/sales/by/sellers/{id}/summaries";
                var queryString = path.Replace("{id}", id.ToString());

                var dictionary = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "begin", begin.ToString("u") },
                    { "end", end.ToString("u") }
                };

                queryString = queryString + "?" + QueryStringHelper.ToQueryString(dictionary);

                var res = await client.GetAsync(base.GetUri(queryString)).ConfigureAwait(false);
                if (res.StatusCode != HttpStatusCode.OK)
                {
                    await base.AddErrorsAsync(res).ConfigureAwait(false);
                    return null;
                }

                return await base.GetObjectAsync<UserSaleSummaryOutput>(res.Content).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Get the next payment date if any of a user given the date of his/her last payment
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<DateTime?> GetNextPaymentDateBySellerAsync(int id)
        {
            using (var dclient = this.CreateClient())
            {
                var client = dclient.Client;
                const string path = "v1/sales/by/sellers/{id}/payments/next-date";
                var queryString = path.Replace("{id}", id.ToString());

                var res = await client.GetAsync(base.GetUri(queryString)).ConfigureAwait(false);
                if (res.StatusCode != HttpStatusCode.OK)
                {
                    await base.AddErrorsAsync(res).ConfigureAwait(false);
                    return null;
                }

                return await base.GetObjectAsync<DateTime?>(res.Content).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Gets a user comission base on the brand id and seller id
        /// </summary>
        /// <param name="brandId"></param>
        /// <param name="sellerId"></param>
        /// <returns></returns>
        public async Task<decimal> GetUserCommissionPercentAsync(int brandId, int sellerId)
        {
            using (var dclient = this.CreateClient())
            {
                var client = dclient.Client;
                const string path = "v1/sales/user-commission-percents";

                var dictionary = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "brandId", brandId.ToString()},
                    { "sellerId", sellerId.ToString() }
                };

                var queryString = path + "?" + QueryStringHelper.ToQueryString(dictionary);

                var res = await client.GetAsync(base.GetUri(queryString)).ConfigureAwait(false);

                if (res.StatusCode != HttpStatusCode.OK)
                {
                    await base.AddErrorsAsync(res).ConfigureAwait(false);
                    return -1M;
                }

                return await base.GetObjectAsync<decimal>(res.Content).ConfigureAwait(false);
            }
        }

        public async Task CancelByOrderLineIdAsync(int orderLineId)
        {
            using (var dclient = this.CreateClient())
            {
                var client = dclient.Client;
                const string path = InternalApiUrls.CancelByOrderLineId;
                var queryString = path.Replace("{id}", orderLineId.ToString());

                var res = await client.PutAsync(base.GetUri(queryString), null).ConfigureAwait(false);
                if (res.StatusCode != HttpStatusCode.OK)
                {
                    await base.AddErrorsAsync(res).ConfigureAwait(false);
                    return;
                }

                return;
            }
        }


        public async Task UnCancelByOrderLineIdAsync(int orderLineId)
        {
            using (var dclient = this.CreateClient())
            {
                var client = dclient.Client;
                const string path = InternalApiUrls.UnCancelByOrderLineId;
                var queryString = path.Replace("{id}", orderLineId.ToString());

                var res = await client.PutAsync(base.GetUri(queryString), null).ConfigureAwait(false);
                if (res.StatusCode != HttpStatusCode.OK)
                {
                    await base.AddErrorsAsync(res).ConfigureAwait(false);
                    return;
                }

                return;
            }
        }



        /// <summary>
        /// Get count of sales for a product
        /// </summary>
        /// <param name="productId"></param>
        /// <returns></returns>
        public async Task<int> CountSalesByProductIdAsync(int productId)
        {
            using (var dclient = this.CreateClient())
            {
                var client = dclient.Client;
                const string path = "v1/sales/by/products/{id}/count";
                var queryString = path.Replace("{id}", productId.ToString());

                var res = await client.GetAsync(base.GetUri(queryString)).ConfigureAwait(false);
                if (res.StatusCode != HttpStatusCode.OK)
                {
                    await base.AddErrorsAsync(res).ConfigureAwait(false);
                    return -1;
                }

                return await base.GetObjectAsync<int>(res.Content).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Get user net commission base on brand, seller and saleService amount
        /// </summary>
        /// <param name="brandId"></param>
        /// <param name="sellerId"></param>
        /// <param name="amount"></param>
        /// <param name="saleServiceId"></param>
        /// <returns></returns>
        public async Task<decimal> GetNetUserCommisionAsync(int brandId, int sellerId, decimal amount, int? saleServiceId = null)
        {
            using (var dclient = this.CreateClient())
            {
                var client = dclient.Client;
                const string path = "v1/sales/net-user-commissions";

                var dictionary = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "brandId", brandId.ToString()},
                    { "sellerId", sellerId.ToString() },
                    { "amount", amount.ToString(CultureInfo.InvariantCulture.NumberFormat) }
                };
                if (saleServiceId.HasValue)
                {
                    dictionary.Add("saleServiceId", saleServiceId.ToString());
                }

                var queryString = path + "?" + QueryStringHelper.ToQueryString(dictionary);

                var res = await client.GetAsync(base.GetUri(queryString)).ConfigureAwait(false);

                if (res.StatusCode != HttpStatusCode.OK)
                {
                    await base.AddErrorsAsync(res).ConfigureAwait(false);
                    return -1M;
                }

                return await base.GetObjectAsync<decimal>(res.Content).ConfigureAwait(false);
            }
        }
    }
}
