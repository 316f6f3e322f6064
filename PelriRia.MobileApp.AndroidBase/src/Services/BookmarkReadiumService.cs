/*
 * Connects the EPUB reader's bookmark calls to the app's bookmark storage. Reads go straight to
 * the bookmark repository, filtered by product and current account. Deletes and upserts go through
 * the bookmark service. Note maps to PageText and RowId maps to Id in both directions. An account
 * must be signed in, because reads and upserts use CurrentAccount.Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelriRia.MobileApp.Business.Bookmarks;
using PelriRia.MobileApp.Bookmarks.Services;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using EpubDotNet.Core.Model;
using EpubDotNet.Core.Services;

namespace PelriRia.MobileApp.AndroidBase.Services
{
    public class BookmarkReadiumService : IEpubBookmarkService
    {
        private IModelDataGateway dataGateway;
        private IBookmarkService bookmarkService;
        private IAccountProvider accountProvider;
        public BookmarkReadiumService(IModelDataGateway dataGateway, IAccountProvider accountProvider, IBookmarkService bookmarkService)
        {
            this.bookmarkService = bookmarkService;
            this.dataGateway = dataGateway;
            this.accountProvider = accountProvider;
        }
        #region IEpubBookmarkService implementation
        public bool DeleteBookmark(int productId, int bookmarkId)
        {
            // productId is not used: the bookmark is deleted by its id alone, and true is returned
            // in every case.
            this.bookmarkService.DeleteBookmark(bookmarkId);
            return true;
        }
        public IEnumerable<EpubBookmarkJsModel> GetBookmarks(int productId)
        {
            // Returns only the current user's bookmarks for this product.
            var results = this.dataGateway.BookmarkRepository.GetUserBookmarksByProductIdAndUserId(productId, accountProvider.CurrentAccount.Id);
            // Select is deferred, so the mapping runs when the caller enumerates the result.
            return results.Select(s => new EpubBookmarkJsModel
            {
                ContentCFI = s.ContentCFI,
                Id = s.RowId,
                IdRef = s.IdRef,
                PageNumber = s.PageNumber,
                PageText = s.Note,
                Progress = s.Progress
            }
            );
        }

        /// <summary>
        /// Returns the same incoming model, with its Id set to the stored row id.
        /// </summary>
        public EpubBookmarkJsModel UpsertBookmark(int productId, EpubBookmarkJsModel bookmark)
        {
            // If no row matches the given Id, a new bookmark is created.
            BookmarkModel b;
            // Edit bookmark
            if (bookmark.Id != null)
                b = this.dataGateway.BookmarkRepository.Find(f => f.RowId == bookmark.Id).FirstOrDefault() ?? new BookmarkModel();
            // New Bookmark
            else
                b = new BookmarkModel();

            // Every stored field is overwritten from the incoming model. The bookmark is marked as
            // not deleted and as owned by the current user.
            b.ProductId = productId;
            b.ContentCFI = bookmark.ContentCFI;
            b.IdRef = bookmark.IdRef;
            b.PageNumber = bookmark.PageNumber;
            b.Note = bookmark.PageText;
            b.Deleted = false;
            b.UserId = accountProvider.CurrentAccount.Id;
            b.Type = BookmarkType.User;
            b.Progress = bookmark.Progress;
            // Local time is used here, not UTC.
            b.DateUpdate = DateTime.Now;

            bookmarkService.UpsertBookmark(b);
            // Id is read after the upsert, so a new bookmark gets the row id it was assigned.
            bookmark.Id = b.RowId;
            return bookmark;
        }
        #endregion
    }
}
