/*
 * Reads and writes suggestion statistics through BaseAnalyticsRequest helpers. It does one GET of
 * a model's performance stats by id and two POSTs of click and suggest events.
 */
using System;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Analytics.Models.v1;
using PelriRia.Rest.Internal.Analytics.Models.v2;

namespace PelriRia.Rest.Internal.Analytics
{
    internal class SuggestAnalyticsRequest : BaseAnalyticsRequest, ISuggestAnalyticsRequest
    {
        public SuggestAnalyticsRequest(string baseUrl, Func<DisposableClient> clientFactory, string autorizationToken) 
            : base(baseUrl, clientFactory, autorizationToken)
        {
        }

        public Task<SuggestPerformanceStatModel> GetSuggestTotalStatsAsync(int id)
        {
            return GetStatAsync<SuggestPerformanceStatModel>(id.ToString(), "v1/features/stats/suggests/by/models/{id}");
        }

        public Task PostProductSuggestClickStatsAsync(SuggestClickStatModel model)
        {
            // The route has no {id} placeholder, so an empty string is passed as the id.
            return AddStatAsync("", model, "v1/features/stats/suggests/clicks");
        }

        public Task PostProductSuggestStatsAsync(SuggestStatModel model)
        {
            // Same pattern on the v2 route, with the whole model as the payload.
            return AddStatAsync("", model, "v2/features/stats/suggests");
        }
    }
}
