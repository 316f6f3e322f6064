/*
 * Declares product task access: fetch one task by id, search with a ProductTaskSearchInput, and
 * update through a ProductTaskUpdateInput that returns the resulting task.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Products.Models;

namespace PelriRia.Rest.Internal.Products
{
	public interface IProductTaskRequest : IPelriRiaRequest
	{
		Task<ProductTaskOutput> GetByIdAsync( int taskId );
		Task<IEnumerable<ProductTaskOutput>> SearchAsync( ProductTaskSearchInput input );
		Task<ProductTaskOutput> UpdateAsync( ProductTaskUpdateInput input );
	}
}
