/*
 * Declares a disposable favorites repository over the generic model-entity storage, adding removal
 * of a favorite identified by user and product.
 */
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities;
using PelriRia.MobileApp.Business.Favorites;
using System;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Repositories
{
	public interface IFavoriteRepository:IModelStorage<FavoriteModel,FavoriteEntity>,IDisposable
	{
		void Delete(int userId, int productId);
	}
}
