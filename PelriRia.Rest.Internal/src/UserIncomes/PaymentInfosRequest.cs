namespace PelriRia.Rest.Internal.UserIncomes
{
    using System.Net;
    using System.Threading.Tasks;

    using PelriRia.Rest.Internal.UserIncomes.Models.v1;
#if DEBUG
#else
using PelriRia.Rest;
#endif

    internal class PaymentInfosRequest : PelriRiaRequest, IPaymentInfosRequest
    {
        public PaymentInfosRequest(string baseUrl, System.Func<DisposableClient> clientFactory, string autorizationToken) : base(clientFactory, autorizationToken) => base.BaseUrl = baseUrl;

        public async Task PaypalAsync(int accountId, PaypalPaymentInfoInput paymentInfo)
        {
            using (var dclient = this.CreateClient())
            {
                var client = dclient.Client;
                const string path = "v1/payments/user-infos/by/sellers/{id}/paypal";
                var queryString = path.Replace("{id}", accountId.ToString());

                var entity = base.GetContent(paymentInfo);
                var res = await client.PutAsync(base.GetUri(queryString), entity).ConfigureAwait(false);

                if (res.StatusCode != HttpStatusCode.OK)
                {
                    await base.AddErrorsAsync(res).ConfigureAwait(false);
                    return;
                }

                return;
            }
        }

        public async Task RIBAsync(int accountId, RibPaymentInfoInput paymentInfo)
        {
            using (var dclient = this.CreateClient())
            {
                var client = dclient.Client;
                const string path = "v1/payments/user-infos/by/sellers/{id}/rib";
                var queryString = path.Replace("{id}", accountId.ToString());

                var entity = base.GetContent(paymentInfo);
                var res = await client.PutAsync(base.GetUri(queryString), entity).ConfigureAwait(false);

                if (res.StatusCode != HttpStatusCode.OK)
                {
                    await base.AddErrorsAsync(res).ConfigureAwait(false);
                    return;
                }

                return;
            }
        }

        public async Task CheckAsync(int accountId, CheckPaymentInfoInput paymentInfo)
        {
            using (var dclient = this.CreateClient())
            {
                var client = dclient.Client;
                const string path = "v1/payments/user-infos/by/sellers/{id}/check";
                var queryString = path.Replace("{id}", accountId.ToString());

                var entity = base.GetContent(paymentInfo);
                var res = await client.PutAsync(base.GetUri(queryString), entity).ConfigureAwait(false);

                if (res.StatusCode != HttpStatusCode.OK)
                {
                    await base.AddErrorsAsync(res).ConfigureAwait(false);
                    return;
                }

                return;
            }
        }

        public async Task UnmanagedAsync(int accountId)
        {
            using (var dclient = this.CreateClient())
            {
                var client = dclient.Client;
                const string path = "v1/payments/user-infos/by/sellers/{id}/unmanaged";
                var queryString = path.Replace("{id}", accountId.ToString());

                var res = await client.PutAsync(base.GetUri(queryString), null).ConfigureAwait(false);

                if (res.StatusCode != HttpStatusCode.OK)
                {
                    await base.AddErrorsAsync(res).ConfigureAwait(false);
                    return;
                }

                return;
            }
        }

        public async Task OrangeMoneyAsync(int accountId, OrangeMoneyPaymentInfoInput paymentInfo)
        {
            using (var dclient = this.CreateClient())
            {
                var client = dclient.Client;
                const string path = "v1/payments/user-infos/by/sellers/{id}/orange-money";
                var queryString = path.Replace("{id}", accountId.ToString());

                var entity = base.GetContent(paymentInfo);
                var res = await client.PutAsync(base.GetUri(queryString), entity).ConfigureAwait(false);

                if (res.StatusCode != HttpStatusCode.OK)
                {
                    await base.AddErrorsAsync(res).ConfigureAwait(false);
                    return;
                }

                return;
            }
        }

        public async Task<UserPaymentInfoOutput> GetByUserIdAsync(int id)
        {
            using (var dclient = this.CreateClient())
            {
                var client = dclient.Client;
                const string path = "v1/payments/user-infos/by/sellers/{id}";
                var queryString = path.Replace("{id}", id.ToString());

                var res = await client.GetAsync(base.GetUri(queryString)).ConfigureAwait(false);

                if (res.StatusCode != HttpStatusCode.OK)
                {
                    await base.AddErrorsAsync(res).ConfigureAwait(false);
                    return null;
                }

                return await base.GetObjectAsync<UserPaymentInfoOutput>(res.Content).ConfigureAwait(false);
            }
        }
    }
}
