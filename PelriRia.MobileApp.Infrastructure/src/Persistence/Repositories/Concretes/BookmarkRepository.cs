/*
 * Stores and reads user bookmarks for products through the generic base repository, converting
 * between BookmarkEntity rows and BookmarkModel objects. The two per-product queries skip
 * soft-deleted rows and filter on BookmarkType, while GetAllUserBookmarks returns every row for a
 * user. UpsertBookmark matches an existing row first by RowId, then by BookmarkId, and either
 * updates or inserts.
 */
using System.Collections.Generic;
using System.Linq;
using PelriRia.MobileApp.Business.Bookmarks;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters.Concretes;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Repositories.Concretes
{
    public class BookmarkRepository : DefaultRepository<BookmarkModel, BookmarkEntity>, IBookmarkRepository
    {
        public BookmarkRepository(IEntitiesStorage storage) : base(storage)
        {
        }

        /// <summary>
        /// Expression-bodied, so each read builds a new BookmarkConverter, including once per item
        /// inside the Select projections below.
        /// </summary>
        public override IEntityConverter<BookmarkEntity, BookmarkModel> Converter => new BookmarkConverter();

        public IEnumerable<BookmarkModel> GetUserBookmarksByProductIdAndUserId(int productId, int userId)
        {
            var queryResults = Find<BookmarkEntity>(w => w.ProductId == productId
            && w.UserId == userId
            && w.Deleted == false
            && w.Type == BookmarkType.User);

            return queryResults.Select(s => Converter.Convert(s));
        }

        public void UpsertBookmark(BookmarkModel model)
        {
            BookmarkEntity existingEntity = null;
            // A RowId of 0 is treated as never stored, so no lookup by row is attempted.
            if (model.RowId != 0)
                existingEntity = Find<BookmarkEntity>(w => w.RowId == model.RowId).FirstOrDefault();

            // Falls back to BookmarkId only when no row matched by RowId.
            if (existingEntity == null && model.BookmarkId.HasValue)
                existingEntity = Find<BookmarkEntity>(w => w.BookmarkId == model.BookmarkId).FirstOrDefault();

            var entity = Converter.Convert(model);
            if (existingEntity != null)
            {
                // Copying the stored RowId makes Update target the matched row instead of the
                // converter's value.
                entity.RowId = existingEntity.RowId;
                Update(entity);
            }
            else
                Insert(entity);

            // Passes the entity's RowId back so the caller's model carries the row id.
            model.RowId = entity.RowId;
        }

        public IEnumerable<BookmarkModel> GetAllUserBookmarks(int userId)
        {
            // Unlike the other queries, this keeps soft-deleted rows and every bookmark type.
            var queryResults = Find<BookmarkEntity>(w => w.UserId == userId).Select(s => Converter.Convert(s));
            return queryResults;
        }

        public BookmarkModel GetAutoBookmark(int productId, int userId)
        {
            var queryResults = Find<BookmarkEntity>(w => w.ProductId == productId
            && w.UserId == userId
            && !w.Deleted
            && w.Type == BookmarkType.Auto).FirstOrDefault();

            return Converter.Convert(queryResults);
        }
    }
}
