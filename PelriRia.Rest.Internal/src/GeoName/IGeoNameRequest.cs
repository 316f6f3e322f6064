/*
 * Declares one lookup that maps a Facebook location string to a country code string.
 */
using System.Threading.Tasks;

namespace PelriRia.Rest.Internal.GeoName
{
	public interface IGeoNameRequest : IPelriRiaRequest
	{
		Task<string> GetCountryCodeFromFacebookLocationAsync(string fbLocation);
	}
}
