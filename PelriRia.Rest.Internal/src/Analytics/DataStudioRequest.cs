/*
 * Asks the service to process one calendar day of user-reading data by issuing a GET whose path
 * holds that day's year, month and day. Success is a 204 response; any other status goes to
 * AddErrorsAsync. Nothing is returned.
 */
using System;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Analytics.Models.v1;

namespace PelriRia.Rest.Internal.Analytics
{
    public class DataStudioRequest : PelriRiaRequest, IDataStudioRequest
    {
        public DataStudioRequest(string baseUrl, Func<DisposableClient> clientFactory, string autorizationToken) : base(clientFactory, autorizationToken)
        {
            BaseUrl = baseUrl;
        }

        /// <summary>
        /// Only the date parts are used, so the time of day and Kind of the argument have no effect
        /// on the request.
        /// </summary>
        public async Task ProcessDayAsync(DateTime day)
        {
            using (DisposableClient dclient = CreateClient())
            {
                IJaltaRelHttpClient client = dclient.Client;
                var url = @"v1/datastudio/user-reading/{year}/{month}/{day}";
                url = url.Replace(@"{year}", day.Year.ToString());
                url = url.Replace(@"{month}", day.Month.ToString());
                // Each part is formatted without padding; for example, the ninth day of the third
                // month gives ".../3/9".
                url = url.Replace(@"{day}", day.Day.ToString());
                var response = await client.GetAsync(GetUri(url)).ConfigureAwait(false);

                // A GET is expected to answer 204 here, so a 200 response is treated as an error.
                if (response.StatusCode != System.Net.HttpStatusCode.NoContent)
                {
                    await AddErrorsAsync(response).ConfigureAwait(false);
                }
            }
        }
    }
}
