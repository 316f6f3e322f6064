using System;
using System.Collections.Generic;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities;
using PelriRia.MobileApp.Business.Bookmarks;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Repositories
{
	/// <summary>
	/// Bookmark storage on top of the shared model/entity storage contract. It is disposable, so
	/// whoever creates it must dispose it.
	/// </summary>
	public interface IBookmarkRepository : IModelStorage<BookmarkModel,BookmarkEntity>,IDisposable
	{
		void UpsertBookmark(BookmarkModel model);
		/// <summary>
		/// Both ids are required, so bookmarks are scoped to one user within one product.
		/// </summary>
		IEnumerable<BookmarkModel> GetUserBookmarksByProductIdAndUserId(int productId, int userId);

		/// <summary>
		/// Gets auto bookmark
		/// </summary>
		/// <param name="productId">product id</param>
		/// <param name="userId">user id</param>
		/// <returns>bookmark model, null if not exists</returns>
		BookmarkModel GetAutoBookmark(int productId, int userId);
    }
}
