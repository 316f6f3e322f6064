/*
 * Records local bookmark edits and deletions in the repository and publishes the events that
 * BookmarkEventsBus hands to the remote sync handlers. Every upsert and soft delete stamps
 * DateUpdate with the local now, the value BookmarkUpsertedHandler compares with DateSynchonized.
 */
using System;
using System.Linq;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Bookmarks;
using PelriRia.MobileApp.Business.Bookmarks.Events;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;

namespace PelriRia.MobileApp.Bookmarks.Services.Concretes
{
    public class BookmarkService : IBookmarkService
    {
        private readonly IModelDataGateway dataGateway;
        private readonly IAccountProvider accountProvider;
        private readonly IMessageSender messageSender;

        public BookmarkService(IModelDataGateway dataGateway, IAccountProvider accountProvider, IMessageSender messageSender)
        {
            this.dataGateway = dataGateway;
            this.accountProvider = accountProvider;
            this.messageSender = messageSender;
        }

        public bool DeleteBookmark(int id)
        {
            // An id of 0 returns false without a lookup.
            if (id != 0)
            {
                var model = dataGateway.BookmarkRepository.Find(f => f.RowId == id).FirstOrDefault();

                if (model != null)
                {
                    // A bookmark the server already knows is only soft-deleted and announced, so
                    // BookmarkDeletedHandler can remove it remotely first; one never uploaded has
                    // nothing remote and is removed at once.
                    if (model.BookmarkId.HasValue)
                    {
                        model.DateUpdate = DateTime.Now;
                        model.Deleted = true;
                        dataGateway.BookmarkRepository.UpsertBookmark(model);
                        messageSender.Publish(new BookmarkDeleted { Id = model.RowId });
                    }
                    else
                    {
                        dataGateway.BookmarkRepository.Delete(model);
                    }

                    // True means the row was found, whether it was soft-deleted or removed.
                    return true;
                }
            }

            return false;
        }

        public void UpsertBookmark(BookmarkModel model)
        {
            if (model != null)
            {
                model.DateUpdate = DateTime.Now;
                dataGateway.BookmarkRepository.UpsertBookmark(model);
                // The event is built after the repository upsert and carries only RowId; the
                // handler reloads the row by it.
                messageSender.Publish(new BookmarkUpserted { Id = model.RowId });
            }
        }
    }
}
