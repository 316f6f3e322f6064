/*
 * Sends a locally soft-deleted bookmark's deletion to the server and removes the local row once
 * the server confirms. The event carries only the local RowId, so the bookmark is reloaded and
 * must still be marked Deleted; a row that is gone or was restored is skipped. Exceptions are
 * reported and swallowed, so the event bus never sees one from this handler.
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
    public class BookmarkDeletedHandler : IEventHandler<BookmarkDeleted>
    {
        private readonly IModelDataGateway dataGateway;
        private readonly IAccountProvider accountProvider;
        private readonly IBookmarkRemoteService bookmarkRemoteService;
        

        public BookmarkDeletedHandler(IModelDataGateway dataGateway,
                                      IAccountProvider accountProvider,
                                      IBookmarkRemoteService bookmarkRemoteService)
        {
            this.dataGateway = dataGateway;
            this.accountProvider = accountProvider;
            this.bookmarkRemoteService = bookmarkRemoteService;
        }

        public async Task Handle(BookmarkDeleted message)
        {
            try
            {
                // FirstOrDefault yields null when no row has this RowId any more.
                var bookmark = dataGateway.BookmarkRepository.Find(f => f.RowId == message.Id).FirstOrDefault();

                if (bookmark != null
                    && bookmark.Deleted)
                {
                    var result = await bookmarkRemoteService.DeleteBookmarkAsync(bookmark);
                    // On a false result the row stays marked Deleted with its BookmarkId, so a
                    // later SynchronizeBookmarks run retries the remote delete.
                    if (result)
                    {
                        dataGateway.BookmarkRepository.Delete(bookmark);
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
