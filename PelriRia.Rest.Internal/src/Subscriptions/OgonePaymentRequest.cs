/*
 * Each method posts its input to one InternalApiUrls route through PostWithResultAsync and returns
 * the task of the typed result; the two order methods put the id into the route's {id}
 * placeholder.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Subscriptions.Models.v1;

namespace PelriRia.Rest.Internal.Subscriptions
{
    /// <summary>
    /// Card payments on the v1 routes; the payment application's answers are posted as they came.
    /// </summary>
    public class OgonePaymentRequest : PelriRiaRequest, IOgonePaymentRequest
    {
        /// <summary>
        /// BaseUrl is set after the base constructor, which receives only the client factory and
        /// the token.
        /// </summary>
        public OgonePaymentRequest(string baseUrl, Func<DisposableClient> clientFactory, string autorizationToken) : base(clientFactory, autorizationToken)
        {
            this.BaseUrl = baseUrl;
        }

        public Task<OgonePrepareOutputModel> PrepareOrderAsync(int id, OgonePrepareInputModel input)
        {
            // Replace swaps every "{id}" in the route, so id 42 gives 42 wherever the placeholder
            // sits.
            return PostWithResultAsync<OgonePrepareOutputModel>(InternalApiUrls.SubscriptionOgonePrepare.Replace("{id}", id.ToString()), input);
        }

        public Task<OgonePrepareOutputModel> ChangeCardAsync(int id, OgonePrepareInputModel input)
        {
            return PostWithResultAsync<OgonePrepareOutputModel>(InternalApiUrls.SubscriptionOgoneChangeCard.Replace("{id}", id.ToString()), input);
        }

        /// <summary>
        /// Validate, failed and update share one shape: a string dictionary goes in and the
        /// service's bool comes out.
        /// </summary>
        public Task<bool> PaymentValidateAsync(IDictionary<string, string> input)
        {
            return PostWithResultAsync<bool>(InternalApiUrls.SubscriptionOgonePaymentValidate, input);
        }

        public Task<bool> PaymentFailedAsync(IDictionary<string, string> input)
        {
            return PostWithResultAsync<bool>(InternalApiUrls.SubscriptionOgonePaymentFailed, input);
        }

        public Task<bool> PaymentUpdateAsync(IDictionary<string, string> input)
        {
            return PostWithResultAsync<bool>(InternalApiUrls.SubscriptionOgonePaymentUpdate, input);
        }
    }
}
