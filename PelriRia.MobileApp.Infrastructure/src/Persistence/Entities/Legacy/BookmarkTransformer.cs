/*
 * Maps one row of the older reading-status table to an automatic bookmark, copying product, user
 * and location fields and stamping the current local time.
 */
using System;
using PelriRia.MobileApp.Business.Bookmarks;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Entities.Legacy
{
    /// <summary>
    /// Turns a reading status from the older table into a last-read bookmark.
    /// </summary>
    public class BookmarkTransformer : IEntityTransformer<BookmarkEntity, BookReadingStatusEntity>
    {
        public BookmarkEntity Transform(BookReadingStatusEntity entity)
        {
            // Position is cast to int and Percent converted to decimal, so both must fit those
            // types; DateUpdate takes the device's local clock.
            return new BookmarkEntity
            {
                ProductId = entity.ProductId,
                UserId = entity.UserId,
                ContentCFI = entity.ContentCFI,
                IdRef = entity.IdRef,
                PageNumber = (int)entity.Position,
                Progress = Convert.ToDecimal(entity.Percent),
                Type = BookmarkType.Auto,
                DateUpdate = DateTime.Now
            };
        }
    }
}
