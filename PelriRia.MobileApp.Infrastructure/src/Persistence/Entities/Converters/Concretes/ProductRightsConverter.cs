/*
 * Maps product rights between entity and model, copying product id, user id and access level
 * unchanged in both directions.
 */
using PelriRia.MobileApp.Business.Helpers;
using PelriRia.MobileApp.Business.Products;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters.Concretes
{
	internal class ProductRightsConverter : EntityConverterBase<ProductRightsEntity, ProductRightsModel>
	{
		/// <summary>
		/// Builds a new entity from the three rights fields.
		/// </summary>
		protected override ProductRightsEntity Convert(ProductRightsModel model)
		{
			return new ProductRightsEntity
			{
				ProductId = model.ProductId,
				UserId = model.UserId,
				Level = model.Level
			};
		}

		/// <summary>
		/// Exact mirror of the conversion above.
		/// </summary>
		protected override ProductRightsModel Convert(ProductRightsEntity entity)
		{
			return new ProductRightsModel
			{
				UserId = entity.UserId,
				ProductId = entity.ProductId,
				Level = entity.Level,
			};
		}
	}

}
