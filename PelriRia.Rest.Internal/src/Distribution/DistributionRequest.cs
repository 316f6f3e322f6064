/*
 * Fetches a named configuration from the distribution service and returns the raw response body as
 * a string, without deserializing it.
 */
using System;
using System.Net;
using System.Threading.Tasks;

namespace PelriRia.Rest.Internal.Distribution
{
  internal class DistributionRequest : PelriRiaRequest, IDistributionRequest
  {
    public DistributionRequest(Func<DisposableClient> clientFactory, string autorizationToken) : base(clientFactory, autorizationToken)
    {
    }

    public async Task<string> GetConfigAsync(string configType)
    {
      using (var dclient = CreateClient())
      {
        var client = dclient.Client;
        // configType is appended as the last path segment, so "player" gives api/config/player.
        var reqUri = "api/config/" + configType;
        var response = await client.GetAsync(GetUri(reqUri)).ConfigureAwait(false);
        // Any status other than 200 returns null after AddErrorsAsync. A success reads the body as
        // text, so null is left to mean a failed request.
        if (response.StatusCode != HttpStatusCode.OK)
        {
          await AddErrorsAsync(response).ConfigureAwait(false);
          return null;
        }

        var content = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
        return content;
      }
    }
  }
}
