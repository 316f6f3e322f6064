using System;
using System.Collections.Generic;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities;
using PelriRia.MobileApp.Business.LastViews;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Repositories
{
	public interface ILastReadingRepository : IModelStorage<LastViewModel,LastReadingEntity>,IDisposable
	{
		/// <summary>
		/// Takes no user id, unlike the favourite and offline deletes.
		/// </summary>
		void Delete(int productId);
		/// <summary>
		/// With params, callers can pass several ids in one call, or none.
		/// </summary>
		IList<LastViewModel> FindById(params int[] ids);
		IList<LastViewModel> GetUserLastReadings(int userId);

		/// <summary>
		/// Gets last audio readings to auto delete
		/// </summary>
		/// <returns>readings</returns>
		IList<LastViewModel> GetUserLastAudioReadingsForDelete(int userId);

		/// <summary>
		/// Update the IsIntegrated field of last viewed product
		/// </summary>
		void UpdateIntegrated(LastViewModel model);
	}
}
