/*
 * Reads place records from a places service at a base URL the caller passes in; no authorization
 * token goes to the base constructor. Both methods build a relative path and send a GET through a
 * client from the factory. Any status other than 200 OK counts as failure: the response goes to
 * AddErrorsAsync and null is returned. A 200 body is read straight into Place.
 */
using System;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Places.Models;

namespace PelriRia.Rest.Internal.Places
{
    internal class PlacesRequest : PelriRiaRequest, IPlacesRequest
    {
        public PlacesRequest(string baseUrl, Func<DisposableClient> clientFactory)
            : base(clientFactory)
        {
            this.BaseUrl = baseUrl;
        }

        public async Task<Place> GetFranceRegionAsync(double longitude, double latitude)
        {
            using (var dclient = this.CreateClient())
            {
                var client = dclient.Client;

                var url = "v1/nearest/country-france/bytype/adm1";

                // Invariant culture keeps the decimal separator a dot, even on a machine whose
                // culture uses commas. For example, longitude 2.35 and latitude 48.85 give
                // ?longitude=2.35&latitude=48.85.
                url = string.Format(CultureInfo.InvariantCulture, "{0}?longitude={1}&latitude={2}", url, longitude, latitude);

                var response = await client.GetAsync(this.GetUri(url)).ConfigureAwait(false);
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    await this.AddErrorsAsync(response).ConfigureAwait(false);
                    return null;
                }
                else
                {
                    return await GetObjectAsync<Place>(response.Content).ConfigureAwait(false);
                }
            }
        }

        public async Task<Place> GetAsync(int id)
        {
            using (var dclient = this.CreateClient())
            {
                var client = dclient.Client;

                var url = "v1/places/{id}".Replace("{id}", id.ToString());

                var response = await client.GetAsync(this.GetUri(url)).ConfigureAwait(false);
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    await this.AddErrorsAsync(response).ConfigureAwait(false);
                    return null;
                }
                else
                {
                    return await GetObjectAsync<Place>(response.Content).ConfigureAwait(false);
                }
            }
        }
    }
}
