/*
 * Declares product vote access: batch vote details for several product ids, plus a get and a set
 * of one product's integer vote value.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Products.Models;

namespace PelriRia.Rest.Internal.Products
{
	public interface IProductVoteRequest : IPelriRiaRequest
	{
	    /// <summary>
	    /// Returns Products Votes by Id
	    /// </summary>
	    Task<IEnumerable<ProductVoteOutput>> GetProductsVotesDetailsAsync(IEnumerable<int> productsId);
	    Task<int> GetProductVoteValueAsync(int productId);
	    /// <summary>
	    /// productVoteDefinitionId defaults to null, so SetProductVoteValueAsync(p, v) is the same
	    /// call as SetProductVoteValueAsync(p, v, null).
	    /// </summary>
	    Task SetProductVoteValueAsync(int productId, int value, int? productVoteDefinitionId = null);
	}
}
