/*
 * Looks up an IP address through the geo-IP service. GetCoordinateAsync returns a Coordinate and
 * GetCountryAsync returns a string, each read from the body through GetObjectAsync. Both methods
 * treat only status 200 as success; otherwise they pass the response to AddErrorsAsync and return
 * null.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.GeoIP.Models;

namespace PelriRia.Rest.Internal.GeoIP
{
  internal class GeoIPRequest : PelriRiaRequest, IGeoIPRequest
  {
    public GeoIPRequest(Func<DisposableClient> clientFactory, string autorizationToken) : base(clientFactory, autorizationToken)
    {
    }

    public async Task<Coordinate> GetCoordinateAsync(string ip)
    {
      using (var dclient = CreateClient())
      {
        var client = dclient.Client;
        var reqUri = "api/v1/geoip/coordinates?ip=" + ip;
        var response = await client.GetAsync(GetUri(reqUri)).ConfigureAwait(false);
        if (response.StatusCode != HttpStatusCode.OK)
        {
          await AddErrorsAsync(response).ConfigureAwait(false);
          return null;
        }

        return await GetObjectAsync<Coordinate>(response.Content).ConfigureAwait(false);
      }
    }

    public async Task<string> GetCountryAsync(string ip)
    {
      using (var dclient = CreateClient())
      {
        var client = dclient.Client;
        var reqUri = "api/v1/geoip/country?ip=" + ip;
        var response = await client.GetAsync(GetUri(reqUri)).ConfigureAwait(false);
        if (response.StatusCode != HttpStatusCode.OK)
        {
          await AddErrorsAsync(response).ConfigureAwait(false);
          return null;
        }

        // The country comes back through GetObjectAsync<string>, not ReadAsStringAsync as in
        // DistributionRequest, so the body goes through the same conversion as the models.
        return await GetObjectAsync<string>(response.Content).ConfigureAwait(false);
      }
    }
  }
}
