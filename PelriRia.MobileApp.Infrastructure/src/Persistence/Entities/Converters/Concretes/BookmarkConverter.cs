/*
 * Converts bookmarks between BookmarkModel and BookmarkEntity in both directions, copying every
 * stored column one to one, including the RowId key.
 */
using PelriRia.MobileApp.Business.Bookmarks;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters.Concretes
{
    internal class BookmarkConverter : EntityConverterBase<BookmarkEntity, BookmarkModel>
    {
        /// <summary>
        /// Unlike the account and settings converters, RowId is copied from the model, so an entity
        /// built from a model read earlier carries the same primary key as its stored row; a model
        /// with RowId 0 gets a new key from auto-increment.
        /// </summary>
        protected override BookmarkEntity Convert(BookmarkModel model)
        {
            return new BookmarkEntity
            {
                UserId = model.UserId,
                BookmarkId = model.BookmarkId,
                ContentCFI = model.ContentCFI,
                DateSynchonized = model.DateSynchonized,
                DateUpdate = model.DateUpdate,
                Deleted = model.Deleted,
                IdRef = model.IdRef,
                Note = model.Note,
                ProductId = model.ProductId,
                PageNumber = model.PageNumber,
                Progress = model.Progress,
                Type = model.Type,
                RowId = model.RowId
            };
        }

        /// <summary>
        /// RowId and the nullable BookmarkId both survive the round trip, so a model converted back
        /// later still names its original row.
        /// </summary>
        protected override BookmarkModel Convert(BookmarkEntity entity)
        {
            return new BookmarkModel
            {
                UserId = entity.UserId,
                BookmarkId = entity.BookmarkId,
                ContentCFI = entity.ContentCFI,
                DateSynchonized = entity.DateSynchonized,
                DateUpdate = entity.DateUpdate,
                Deleted = entity.Deleted,
                IdRef = entity.IdRef,
                Note = entity.Note,
                ProductId = entity.ProductId,
                PageNumber = entity.PageNumber,
                Progress = entity.Progress,
                Type = entity.Type,
                RowId = entity.RowId
            };
        }
    }
}
