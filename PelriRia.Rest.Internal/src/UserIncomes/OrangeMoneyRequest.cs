/*
 * Calls the orange-money endpoints of a service whose base URL is given at construction. Every
 * method opens a disposable client with CreateClient, resolves a relative path through GetUri and
 * sends one request. Any status other than 200 counts as failure: the response goes to
 * AddErrorsAsync and the method returns a default (null, 0, false or nothing) instead of throwing.
 * Callers must therefore look at what AddErrorsAsync recorded to tell a failure from a real empty,
 * zero or false result.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.UserIncomes.Models.v1;
using System.Collections.Generic;
using System.Net;

namespace PelriRia.Rest.Internal.UserIncomes
{
	internal class OrangeMoneyRequest : PelriRiaRequest, IOrangeMoneyRequest
	{
		/// <summary>
		/// The token goes to the base class. BaseUrl is assigned after the base constructor runs,
		/// so GetUri resolves paths against it.
		/// </summary>
		public OrangeMoneyRequest(string baseUrl, Func<DisposableClient> clientFactory, string autorizationToken)
			: base(clientFactory, autorizationToken)
		{
			BaseUrl = baseUrl;
		}
		public async Task<IEnumerable<OrangeMoneyPaymentOutput>> GetUnpaidPayments(DateTime beginDate, DateTime? endDate)
		{
			using (var dclient = CreateClient())
			{
				var client = dclient.Client;
				var url = "v1/orange-money/unpaid";
				var parameters = new Dictionary<string,string>();
				parameters.Add("beginDate", beginDate.ToString("u"));
				// endDate is optional. When it is null the query carries only beginDate, for
				// example "beginDate=..." with no endDate key.
				if (endDate.HasValue)
				{
					parameters.Add("endDate", endDate.Value.ToString("u"));
				}
                // The parameters are appended after "?", so the path must not already contain a
                // query string.
                url = url + "?" + QueryStringHelper.ToQueryString(parameters);
				var response = await client.GetAsync(GetUri(url)).ConfigureAwait(false);
				if (response.StatusCode != HttpStatusCode.OK)
				{
					await AddErrorsAsync(response).ConfigureAwait(false);
					return null;
				}
				return await GetObjectAsync<IEnumerable<OrangeMoneyPaymentOutput>>(response.Content).ConfigureAwait(false);
			}
		}

		public async Task<decimal> GetTotalBalance()
		{
			using (var dclient = CreateClient())
			{
				var client = dclient.Client;
				var url = "v1/orange-money/total-balance";
                var response = await client.GetAsync(GetUri(url)).ConfigureAwait(false);
				if (response.StatusCode != HttpStatusCode.OK)
				{
					await AddErrorsAsync(response).ConfigureAwait(false);
					// default(decimal) is 0, which looks the same as a genuine zero balance; only
					// the recorded errors tell them apart.
					return default(decimal);
				}
				return await GetObjectAsync<decimal>(response.Content).ConfigureAwait(false);
			}
		}

		public async Task<decimal> GetMonthBalance()
		{
			using (var dclient = CreateClient())
			{
				var client = dclient.Client;
				var url = "v1/orange-money/month-balance";
                var response = await client.GetAsync(GetUri(url)).ConfigureAwait(false);
				if (response.StatusCode != HttpStatusCode.OK)
				{
					await AddErrorsAsync(response).ConfigureAwait(false);
					return default(decimal);
				}
				return await GetObjectAsync<decimal>(response.Content).ConfigureAwait(false);
			}
		}

		public async Task PayTransaction(IEnumerable<OrangeMoneyTransactionInput> payments)
		{
			using (var dclient = CreateClient())
			{
				var client = dclient.Client;
				var url = "v1/orange-money/pay";
				// The payment list is serialized into the POST body by GetContent; a 200 response
				// body is not read.
				var input = GetContent(payments);
                var response = await client.PostAsync(GetUri(url), input).ConfigureAwait(false);
				if (response.StatusCode != HttpStatusCode.OK)
				{
					await AddErrorsAsync(response).ConfigureAwait(false);
					return;
				}
			}
		}


		public async Task<IEnumerable<OrangeMoneyCountryOutput>> GetCountries()
		{
			using (var dclient = CreateClient())
			{
				var client = dclient.Client;
                var url = "v1/orange-money/countries";
				var response = await client.GetAsync(GetUri(url)).ConfigureAwait(false);
				if (response.StatusCode != HttpStatusCode.OK)
				{
					await AddErrorsAsync(response).ConfigureAwait(false);
					return null;
				}
                return await GetObjectAsync<IEnumerable<OrangeMoneyCountryOutput>>(response.Content).ConfigureAwait(false);
			}
		}

		public async Task<bool> IsAvailable(string countryCode)
		{
			using (var dclient = CreateClient())
			{
				var client = dclient.Client;
                var url = "v1/orange-money/countries/{code}/is-available";
				// The placeholder is replaced with the country code as given, for example "FR"
				// gives "v1/orange-money/countries/FR/is-available".
				url = url.Replace("{code}", countryCode);
				var response = await client.GetAsync(GetUri(url)).ConfigureAwait(false);
				if (response.StatusCode != HttpStatusCode.OK)
				{
					await AddErrorsAsync(response).ConfigureAwait(false);
					// On failure this returns false, the same value as "not available", so the
					// recorded errors are the only way to distinguish the two.
					return false;
				}
				return await GetObjectAsync<bool>(response.Content).ConfigureAwait(false);
			}
		}

		public async Task SetAvailables(IEnumerable<string> availableCountriesCodes)
		{
			using (var dclient = CreateClient())
			{
				var client = dclient.Client;
                var url = "v1/orange-money/countries";
				var content = GetContent(availableCountriesCodes);
                // The codes are sent as the body of a PUT to the same path that GetCountries reads
                // with GET.
                var response = await client.PutAsync(GetUri(url), content).ConfigureAwait(false);
				if (response.StatusCode != HttpStatusCode.OK)
				{
					await AddErrorsAsync(response).ConfigureAwait(false);
					return;
				}
			}
		}

	}
}
