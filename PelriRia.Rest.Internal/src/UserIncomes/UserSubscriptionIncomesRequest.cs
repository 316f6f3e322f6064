namespace PelriRia.Rest.Internal.UserIncomes
{
    using System;
    using System.Linq;
    using System.Net;
    using System.Threading.Tasks;

    using PelriRia.Rest.Internal.UserIncomes.Models.v1;
#if DEBUG
#else
using PelriRia.Rest;
#endif

    internal class UserSubscriptionIncomesRequest : PelriRiaRequest, IUserSubscriptionIncomesRequest
    {
        /// <summary>
        /// Construct a user subscription incomes request
        /// </summary>
        /// <param name="baseUrl">The base url for the API</param>
        /// <param name="clientFactory">A factory for creating direct instance of http clients</param>
        /// <param name="autorizationToken">The token for authenticating the user</param>
        public UserSubscriptionIncomesRequest(string baseUrl, Func<DisposableClient> clientFactory, string autorizationToken) : base(clientFactory, autorizationToken) => base.BaseUrl = baseUrl;


        public async Task GenerateRevenueSharingIncomeAsync(int year, int month)
        {
            using (var dclient = this.CreateClient())
            {
                var client = dclient.Client;
                const string path = "v1/subscription-incomes/revenue-sharing/{year}/{month}/generate";
                var queryString = path.Replace("{year}", year.ToString()).Replace("{month}", month.ToString());

                var res = await client.PutAsync(base.GetUri(queryString), null).ConfigureAwait(false);

                if (res.StatusCode != HttpStatusCode.OK)
                {
                    await base.AddErrorsAsync(res).ConfigureAwait(false);
                    return;
                }

                return;
            }
        }

        public async Task<UserSubscriptionIncomeOutput> GetIncomesBySellerAndDateBetweenAsync(
            int id,
            DateTime begin,
            DateTime end,
            int skip = 0,
            int take = 50)
        {
            using (var dclient = this.CreateClient())
            {
                var client = dclient.Client;
                const string path = "v1/subscription-incomes/by/sellers/{id}";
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
                    return new UserSubscriptionIncomeOutput { Count = -1, UserSubscriptionIncomes = Enumerable.Empty<UserSubscriptionIncomeItemOutput>() };
                }

                return await base.GetObjectAsync<UserSubscriptionIncomeOutput>(res.Content).ConfigureAwait(false);
            }
        }
    }
}
