/*
 * Bridges local BookmarkModel objects and the remote bookmark API of IMobileAppRequest, converting
 * field by field in both directions. Each method catches any exception and reports it through
 * ErrorReportingUtility. It then signals failure through its return value, false or null, instead
 * of throwing, so callers must check that value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Reporting;


namespace PelriRia.MobileApp.Business.Bookmarks.Services.Concretes
{

    public class BookmarkRemoteService : IBookmarkRemoteService
    {
        private Rest.MobileApp.IMobileAppRequest mobileAppRequest;
        private IAccountProvider accountProvider;

        public BookmarkRemoteService(IAccountProvider accountProvider, Rest.MobileApp.IMobileAppRequest mobileAppRequest)
        {
            this.accountProvider = accountProvider;
            this.mobileAppRequest = mobileAppRequest;
        }
        
        /// <summary>
        /// Returns true unless the remote delete throws. A null BookmarkId makes .Value throw
        /// inside the try, so that case also yields false and a report.
        /// </summary>
        public async Task<bool> DeleteBookmarkAsync(BookmarkModel model)
        {
            var success = true;
            try
            {
                await mobileAppRequest.DeleteBookmarkAsync(model.BookmarkId.Value);
            }
            catch (Exception ex)
            {
                success = false;
                ErrorReportingUtility.Report(ex);
            }
            return success;
        }

        public async Task<BookmarkModel> UpsertBookmarkAsync(BookmarkModel model)
        {
            try
            {
                // A new bookmark goes out with a null Id. The Type cast between the two enums
                // relies on their underlying values matching.
                var d = await mobileAppRequest.UpsertBookmarkAsync(new Rest.MobileApp.Models.BookmarkModel()
                {
                    Id = model.BookmarkId,
                    ContentCFI = model.ContentCFI,
                    Date = model.DateUpdate,
                    IdRef = model.IdRef,
                    Note = model.Note,
                    PageNumber = model.PageNumber,
                    ProductId = model.ProductId,
                    Progress = model.Progress,
                    Type = (Rest.Internal.Accounts.Models.v1.AccountBookmarkType)model.Type
                    
                });
                // The same instance is returned with the server's id copied in. If the server
                // returns null, the old BookmarkId is kept.
                if (d != null)
                    model.BookmarkId = d.Id;
                return model;
            }
            catch (Exception ex)
            {
                ErrorReportingUtility.Report(ex);
            }
            return null;
        }

        public async Task<IEnumerable<BookmarkModel>> GetBookmarkAsync()
        {
            try
            {
                var remoteBookmarks = await mobileAppRequest.GetAllBookmarkAsync();
                // The request can report errors in Error without throwing. The first message is
                // turned into an exception so the failure is reported and null is returned.
                if (mobileAppRequest.Error != null && mobileAppRequest.Error.Messages.Any())
                    throw new Exception("Error while loading remoteBookmarks " + mobileAppRequest.Error.Messages.First());

                var userId = accountProvider.CurrentAccount.Id;
                // The projection is deferred: it runs each time the result is enumerated, which is
                // also when DateSynchonized is stamped. Date.Value requires every remote bookmark
                // to carry a date.
                var bookmarks = remoteBookmarks.Select(f => new BookmarkModel()
                {
                    UserId = userId,
                    BookmarkId = f.Id,
                    ContentCFI = f.ContentCFI,
                    DateSynchonized = DateTime.Now,
                    DateUpdate = f.Date.Value,
                    Deleted = false,
                    IdRef = f.IdRef,
                    Note = f.Note,
                    ProductId = f.ProductId,
                    PageNumber = f.PageNumber,
                    Progress = f.Progress,
                    Type = (BookmarkType)f.Type
                });
                return bookmarks;
            }
            catch (Exception ex)
            {
                ErrorReportingUtility.Report(ex);
            }
            return null;
        }
    }


}
