/*
 * Fetches suggested products for a given product from the mobile app API and converts them to
 * business models.
 */
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Helpers;
using PelriRia.Rest.MobileApp;

namespace PelriRia.MobileApp.Business.Products.Services.Concretes
{
	public class ProductSuggestionService : IProductSuggestionService
	{
		private readonly IMobileAppRequest mobileAppRequest;

		public ProductSuggestionService(IMobileAppRequest mobileAppRequest)
		{
			this.mobileAppRequest = mobileAppRequest;
		}

		/// <summary>
		/// Forwards the product id and the count, three by default, unchanged.
		/// </summary>
		public async Task<System.Collections.Generic.IEnumerable<ProductModel>> GetProductSuggestionsAsync(
			int productId, int take = 3)
		{
			return ModelConverts.ToBusinessProductModels(
				await this.mobileAppRequest.GetSuggests(productId, take));
		}
	}
}
