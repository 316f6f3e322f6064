/*
 * Declares a disposable product repository over the generic model-entity storage, with lookup by
 * product id, saving and reading products grouped under a shelf push Guid, and listing product
 * ids.
 */
using System;
using System.Collections.Generic;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities;
using PelriRia.MobileApp.Business.Products;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Repositories
{
	public interface IProductRepository:IModelStorage<ProductModel,ProductEntity>,IDisposable
	{
		ProductModel GetProductModel(int productId);
		IList<ProductModel> FindProductsFormShelfPushId (Guid id);
		void SaveShelpushContent(IEnumerable<ProductModel> products, Guid shelfPushId);
		IEnumerable<int> GetAllProductIds();
	}
}
