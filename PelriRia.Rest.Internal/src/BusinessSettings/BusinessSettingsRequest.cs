/*
 * Fetches the rating-popin settings with one GET, returning the deserialized model on 200. On any
 * other status it calls AddErrorsAsync and returns null.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.BusinessSettings.Models;

namespace PelriRia.Rest.Internal.BusinessSettings
{
    public class BusinessSettingsRequest : PelriRiaRequest, IBusinessSettingsRequest
    {
        /// <summary>
        /// Unlike the analytics requests, this constructor takes no base URL and assigns no
        /// BaseUrl.
        /// </summary>
        public BusinessSettingsRequest(Func<DisposableClient> clientFactory, string autorizationToken) : base(clientFactory, autorizationToken)
        {

        }

        public async Task<RatingPopinSettingsModel> GetRatingPopinSettings()
        {
            using (DisposableClient dclient = CreateClient())
            {
                IJaltaRelHttpClient client = dclient.Client;
                // The path starts with "api/" rather than "v1/", unlike the analytics routes.
                string url = "api/mobileapp/v1/settings/rating-popin";
                var response = await client.GetAsync(GetUri(url)).ConfigureAwait(false);
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    await AddErrorsAsync(response).ConfigureAwait(false);
                    // Callers must handle null here; no default settings object is created on
                    // failure.
                    return null;
                }
                return await GetObjectAsync<RatingPopinSettingsModel>(response.Content).ConfigureAwait(false);
            }
        }
    }
}
