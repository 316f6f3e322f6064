/*
 * Declares a disposable repository for offline models over the generic model-entity storage,
 * adding deletion identified by both user and product.
 */
using System;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities;
using PelriRia.MobileApp.Business.Offlines;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Repositories
{
	public interface IOfflineRepository:IModelStorage<OfflineModel,OfflineEntity>,IDisposable
	{
		void Delete(int userId, int productId);
    }
}
