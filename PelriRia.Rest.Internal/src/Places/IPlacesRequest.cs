/*
 * Declares two place lookups, one by int id and one by coordinates that takes longitude before
 * latitude.
 */
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Places.Models;

namespace PelriRia.Rest.Internal.Places
{
	public interface IPlacesRequest : IPelriRiaRequest
	{
		Task<Place> GetFranceRegionAsync(double longitude, double latitude);
		Task<Place> GetAsync( int id );
	}
}
