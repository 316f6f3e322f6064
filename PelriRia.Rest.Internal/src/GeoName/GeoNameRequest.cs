/*
 * Looks up the country code for a free-text place name through the GeoNames search endpoint, whose
 * base URL the constructor sets. The one method puts the query parameters into a dictionary, turns
 * them into a query string and sends a GET through a client from the inherited factory. A failed
 * response goes to AddErrorsAsync. A successful body is read into the private response shape, and
 * the first item is taken. Null comes back both on HTTP failure and on a zero result count, so the
 * return value alone does not tell the two apart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace PelriRia.Rest.Internal.GeoName
{
    internal class GeoNameRequest : PelriRiaRequest, IGeoNameRequest
    {
        public GeoNameRequest(Func<DisposableClient> clientFactory, string autorizationToken) 
            : base(clientFactory, autorizationToken)
        {
            BaseUrl = "http://api.geonames.org";    
        }

        public async Task<string> GetCountryCodeFromFacebookLocationAsync(string fbLocation)
        {
            // Create the HttpClient
            using (var ysClient = this.CreateClient())
            {
                var url = @"searchJSON";

                var parameters = new Dictionary<string, string>()
                {
                    {"q", fbLocation },
                    {"featureClass", "P" },
                    {"username", "GEONAMES_USERNAME" }
                };
                url = url + "?" + parameters.ToQueryString();

                var uri = this.GetUri(url);

                var response = await ysClient.Client.GetAsync(uri).ConfigureAwait(false);

                if (! response.IsSuccessStatusCode)
                {
                    await AddErrorsAsync(response).ConfigureAwait(false);
                    return null;
                }
                else
                {
                    var geoNameResult = await GetObjectAsync<GeoNameResponse>(response.Content).ConfigureAwait(false);

                    // The code checks the count the service reports, not the array length. Only a
                    // nonzero count reaches First(), which needs geonames to hold at least one
                    // item.
                    if (geoNameResult.totalResultsCount == 0)
                    {
                        return null;
                    }
                    else
                    {
                        var geoName = geoNameResult.geonames.First();

                        return geoName.countryCode;
                    }
                }
            }
        }

        private class GeoNameResponse
        {
            public int totalResultsCount { get; set; }

            public GeoNameItem[] geonames { get; set; }
        }


        private class GeoNameItem
        {
            public string countryCode { get; set; }

            public string countryName { get; set; }
        }
    }
}
