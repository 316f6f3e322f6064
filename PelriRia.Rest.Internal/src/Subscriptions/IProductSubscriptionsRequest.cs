/*
 * Declares price lookups of three kinds (public, rental, and rental by page), each as a single-id
 * read returning a nullable decimal and a batch read returning a model sequence; the by-page batch
 * reuses RentalPriceModel.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Subscriptions.Models.v1;

namespace PelriRia.Rest.Internal.Subscriptions
{
	public interface IProductSubscriptionsRequest : IPelriRiaRequest
	{
		/// <summary>
		/// The decimal? result lets a single read return null instead of a price.
		/// </summary>
		Task<decimal?> GetPublicPriceAsync( int id );
		Task<IEnumerable<PublicPriceModel>> GetPublicPricesAsync( IEnumerable<int> ids );

		Task<decimal?> GetRentalPriceAsync( int id );
		Task<IEnumerable<RentalPriceModel>> GetRentalPricesAsync( IEnumerable<int> ids );

		Task<decimal?> GetRentalPriceByPageAsync( int id );
		Task<IEnumerable<RentalPriceModel>> GetRentalPricesByPageAsync( IEnumerable<int> ids );
	}
}
