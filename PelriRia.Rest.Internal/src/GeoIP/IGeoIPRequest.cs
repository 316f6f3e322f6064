/*
 * Declares two lookups by IP string, one returning a Coordinate and the other a country as a plain
 * string.
 */
using System.Threading.Tasks;
using PelriRia.Rest.Internal.GeoIP.Models;

namespace PelriRia.Rest.Internal.GeoIP
{
	public interface IGeoIPRequest : IPelriRiaRequest
	{
		Task<Coordinate> GetCoordinateAsync( string ip );
		Task<string> GetCountryAsync( string ip );
	}
}
