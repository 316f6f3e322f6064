namespace PelriRia.Rest.Internal.UserIncomes
{
    using System.Linq;
    using System.Net;
    using System.Threading.Tasks;

    using PelriRia.Rest.Internal.UserIncomes.Models.v1;
#if DEBUG
#else
using PelriRia.Rest;
#endif

    internal class UserPaymentsRequest : PelriRiaRequest, IUserPaymentsRequest
    {
        public UserPaymentsRequest(string baseUrl, System.Func<DisposableClient> clientFactory, string autorizationToken) : base(clientFactory, autorizationToken) => base.BaseUrl = baseUrl;

        public async Task<UserPaymentItemOutput> GetPaymentAsync(int id)
        {
            using (var dclient = this.CreateClient())
            {
                var client = dclient.Client;
                const string path = "v1/sales/payments/{id}";
                var queryString = path.Replace("{id}", id.ToString());

                var res = await client.GetAsync(base.GetUri(queryString)).ConfigureAwait(false);
                if (res.StatusCode != HttpStatusCode.OK)
                {
                    await base.AddErrorsAsync(res).ConfigureAwait(false);
                    return null;
                }

                return await base.GetObjectAsync<UserPaymentItemOutput>(res.Content).ConfigureAwait(false);
            }
        }

        public async Task GenerateUserSalePaymentsAsync(int year, int month)
        {
            using (var dclient = this.CreateClient())
            {
                var client = dclient.Client;
                const string path = "v1/sales/payments/{year}/{month}/generate";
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

        /// <summary>
        /// Generate payment for an user
        /// </summary>
        /// <param name="year"></param>
        /// <param name="semester"></param>
        /// <returns></returns>
        public async Task GenerateUserSalePaymentsForSemesterAsync(int year, Semester semester)
        {
            using (var dclient = this.CreateClient())
            {
                var client = dclient.Client;
                var path = semester == Semester.First
                    ? "v1/sales/payments/{year}/first-semester/generate"
                    : "v1/sales/payments/{year}/second-semester/generate";

                var queryString = path.Replace("{year}", year.ToString());

                var res = await client.PutAsync(base.GetUri(queryString), null).ConfigureAwait(false);

                if (res.StatusCode != HttpStatusCode.OK)
                {
                    await base.AddErrorsAsync(res).ConfigureAwait(false);
                    return;
                }

                return;
            }
        }


        public async Task GenerateUserSubscriptionIncomePaymentsAsync(int year, int month)
        {
            using (var dclient = this.CreateClient())
            {
                var client = dclient.Client;
                const string path = "v1/subscription-incomes/payments/{year}/{month}/generate";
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


        public async Task GenerateUserSubscriptionIncomePaymentsForSemesterAsync(int year, Semester semester)
        {
            using (var dclient = this.CreateClient())
            {
                var client = dclient.Client;
                var path = semester == Semester.First
                    ? "v1/subscription-incomes/payments/{year}/first-semester/generate"
                    : "v1/subscription-incomes/payments/{year}/second-semester/generate";

                var queryString = path.Replace("{year}", year.ToString());

                var res = await client.PutAsync(base.GetUri(queryString), null).ConfigureAwait(false);

                if (res.StatusCode != HttpStatusCode.OK)
                {
                    await base.AddErrorsAsync(res).ConfigureAwait(false);
                    return;
                }

                return;
            }
        }


        public async Task CreditAsync()
        {
            using (var dclient = this.CreateClient())
            {
                var client = dclient.Client;
                const string path = "v1/payments/credit";

                var res = await client.PostAsync(base.GetUri(path), null).ConfigureAwait(false);

                if (res.StatusCode != HttpStatusCode.OK)
                {
                    await base.AddErrorsAsync(res).ConfigureAwait(false);
                    return;
                }

                return;
            }
        }

        /// <summary>
        /// Get user last payments item for a group name
        /// </summary>
        /// <param name="id"></param>
        /// <param name="groupName"></param>
        /// <returns></returns>
        public async Task<UserPaymentItemOutput> GetLastPaymentForUserAndGroupNameAsync(int id, string groupName)
        {
            using (var dclient = this.CreateClient())
            {
                var client = dclient.Client;
                const string path = "v1/payments/last/by/sellers/{id}/{groupName}";
                var queryString = path.Replace("{id}", id.ToString()).Replace("{groupName}", groupName);

                var res = await client.GetAsync(base.GetUri(queryString)).ConfigureAwait(false);
                if (res.StatusCode != HttpStatusCode.OK)
                {
                    await base.AddErrorsAsync(res).ConfigureAwait(false);
                    return null;
                }

                return await base.GetObjectAsync<UserPaymentItemOutput>(res.Content).ConfigureAwait(false);
            }
        }

        public async Task<UserPaymentOutput> GetPaymentsForUserAndGroupNameAsync(int id, string groupName, int skip, int take)
        {
            using (var dclient = this.CreateClient())
            {
                var client = dclient.Client;
                const string path = "v1/payments/by/sellers/{id}/{groupName}";
                var queryString = path.Replace("{id}", id.ToString()).Replace("{groupName}", groupName);

                var dictionary = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "skip", skip.ToString() },
                    { "take", take.ToString() }
                };

                queryString = queryString + "?" + QueryStringHelper.ToQueryString(dictionary);

                var res = await client.GetAsync(base.GetUri(queryString)).ConfigureAwait(false);
                if (res.StatusCode != HttpStatusCode.OK)
                {
                    await base.AddErrorsAsync(res).ConfigureAwait(false);
                    return new UserPaymentOutput { Count = -1, UserPayments = Enumerable.Empty<UserPaymentItemOutput>() };
                }

                return await base.GetObjectAsync<UserPaymentOutput>(res.Content).ConfigureAwait(false);
            }
        }
    }
}
