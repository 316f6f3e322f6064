/*
 * Handles a PageTurned event in two steps: it first stores the reading position as the user's
 * automatic bookmark and publishes BookmarkUpserted, then copies the new percentage into the
 * progress of the matching offline, favorite and last-reading entries in the app view models. The
 * trailing Task.Yield makes the method complete asynchronously.
 */
using System.Linq;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Bookmarks;
using PelriRia.MobileApp.Business.Bookmarks.Events;
using PelriRia.MobileApp.Business.Reader.Events;
using PelriRia.MobileApp.Common;
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.Shared;

namespace PelriRia.MobileApp.ReaderPage.Bus.Events.Handlers
{
    public class PageTurnedHandler : IEventHandler<PageTurned>
    {
        private readonly IModelDataGateway dataGateway;
        private readonly IAppViewModels viewModels;
        private readonly IAccountProvider accountProvider;
        private readonly IMessageSender messageSender;

        public PageTurnedHandler(IModelDataGateway dataGateway, IAppViewModels viewModels,
            IAccountProvider accountProvider, IMessageSender messageSender)
        {
            this.dataGateway = dataGateway;
            this.viewModels = viewModels;
            this.accountProvider = accountProvider;
            this.messageSender = messageSender;
        }

        public async Task Handle(PageTurned message)
        {
            // Runs before the view-model lookups, so the bookmark is saved even if a lookup below
            // throws.
            SavePageNumber(message);

            // SingleOrDefault gives null when the product is absent from a list and throws if it
            // appears more than once.
            var offline = viewModels.Offlines.Offlines.SingleOrDefault(f => f.Product.Id == message.ProductId);
            var favorite = viewModels.Favorites.Favorites.SingleOrDefault(f => f.Product.Id == message.ProductId);
            var reading = viewModels.LastReadings.LastReadings.SingleOrDefault(l => l.Product.Id == message.ProductId);

            // Percent is on a 0 to 100 scale while Progress takes a fraction: 45 becomes 0.45f.
            if (offline != null)
                offline.Progress = message.Percent / 100f;

            if (favorite != null)
                favorite.Progress = message.Percent / 100f;

            if (reading != null)
                reading.Progress = message.Percent / 100f;

            await Task.Yield();
        }

        private void SavePageNumber(PageTurned message)
        {
            // A position of exactly 0 or no current account skips saving altogether, so no
            // bookmark is written and no BookmarkUpserted message is published.
            if (message.PagePositionInBook.Equals(0d) || accountProvider.CurrentAccount == null)
                return;

            var bookmark = dataGateway.BookmarkRepository.GetAutoBookmark(message.ProductId, accountProvider.CurrentAccount.Id);

            if (bookmark == null)
            {
                // First position for this product and account: a new Auto bookmark is built, and
                // the position is truncated to int, so 12.7 becomes page 12.
                bookmark = new BookmarkModel()
                {
                    ProductId = message.ProductId,
                    PageNumber = (int)message.PagePositionInBook,
                    Progress = (decimal)message.Percent,
                    UserId = message.UserId,
					ContentCFI = message.ContentCFI,
					IdRef = message.IdRef,
					DateUpdate = System.DateTime.Now,
					Type = BookmarkType.Auto
                };
                dataGateway.BookmarkRepository.UpsertBookmark(bookmark);
            }
            else
            {
                // Existing bookmark: only the position fields and the date are refreshed, while
                // product, user and type stay as stored.
                bookmark.Progress = (decimal)message.Percent;
                bookmark.PageNumber = (int)message.PagePositionInBook;
                bookmark.ContentCFI = message.ContentCFI;
                bookmark.IdRef = message.IdRef;
                bookmark.DateUpdate = System.DateTime.Now;
                dataGateway.BookmarkRepository.UpsertBookmark(bookmark);

            }
            // Reached from both branches, so every saved position publishes the bookmark's RowId.
            messageSender.Publish(new BookmarkUpserted { Id = bookmark.RowId });
        }
    }
}
