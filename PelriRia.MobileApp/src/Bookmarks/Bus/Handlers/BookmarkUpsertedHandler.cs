/*
 * Pushes a locally changed bookmark to the server after a BookmarkUpserted event and records the
 * sync on success. The bookmark is reloaded by the event's RowId and sent only when it exists, is
 * not marked Deleted and was updated after its last sync, so an event for an already synced row
 * costs no remote call. Exceptions are reported and swallowed.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Bookmarks;
using PelriRia.MobileApp.Business.Bookmarks.Events;
using PelriRia.MobileApp.Business.Bookmarks.Services;
using PelriRia.MobileApp.Business.Reporting;
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;

namespace PelriRia.MobileApp.Bookmarks.Bus.Handlers
{
    public class BookmarkUpsertedHandler : IEventHandler<BookmarkUpserted>
    {
        private readonly IModelDataGateway dataGateway;
        private readonly IAccountProvider accountProvider;
        private readonly IBookmarkRemoteService bookmarkRemoteService;

        public BookmarkUpsertedHandler(IModelDataGateway dataGateway,
                                       IAccountProvider accountProvider,
                                       IBookmarkRemoteService bookmarkRemoteService)
        {
            this.dataGateway = dataGateway;
            this.accountProvider = accountProvider;
            this.bookmarkRemoteService = bookmarkRemoteService;
        }

        public async Task Handle(BookmarkUpserted message)
        {
            try
            {
                var bookmark = dataGateway.BookmarkRepository.Find(f => f.RowId == message.Id).FirstOrDefault();

                // Example: DateUpdate 10:05 with DateSynchonized 10:00 is sent; DateSynchonized
                // 10:05 or later is skipped.
                if (bookmark != null 
                    && !bookmark.Deleted 
                    && bookmark.DateUpdate > bookmark.DateSynchonized)
                {
                    var result = await bookmarkRemoteService.UpsertBookmarkAsync(bookmark);
                    if (result != null)
                    {
                        // Storing the server's BookmarkId lets later syncs match this row to its
                        // remote copy, and stamping DateSynchonized with the local now keeps a
                        // repeated event from resending it until the next edit.
                        bookmark.DateSynchonized = DateTime.Now;
                        bookmark.BookmarkId = result.BookmarkId;
                        dataGateway.BookmarkRepository.UpsertBookmark(bookmark);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorReportingUtility.Report(ex);
            }
        }
    }
}
