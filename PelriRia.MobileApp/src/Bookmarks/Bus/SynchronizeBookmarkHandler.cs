/*
 * Reconciles the current user's local bookmarks with the server in two passes: remote bookmarks
 * are first merged into the local store, then each local bookmark is created remotely, pushed,
 * deleted remotely or purged, depending on whether it has a server BookmarkId and whether it is
 * marked Deleted. Local rows are read once into an array, so the second pass sees Deleted flags
 * set during the merge but not rows the merge inserted. If anything throws or the server returns
 * no list, the same command is sent again after Config.SynchronizeBookmarksDelay.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Bookmarks;
using PelriRia.MobileApp.Business.Bookmarks.Services;
using PelriRia.MobileApp.Business.Helpers;
using PelriRia.MobileApp.Business.Reporting;
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;

namespace PelriRia.MobileApp.Bookmarks.Bus
{
    public class SynchronizeBookmarkHandler : ICommandHandler<Business.Bookmarks.Commands.SynchronizeBookmarks>
    {
        private readonly IAccountProvider accountProvider;
        private readonly IBookmarkRemoteService remoteBookmarkService;
        private readonly IModelDataGateway dataGateway;
        private readonly IMessageSender messageSender;

        public SynchronizeBookmarkHandler(IAccountProvider accountProvider, IBookmarkRemoteService remoteBookmarkService, IModelDataGateway dataGateway, IMessageSender messageSender)
        {
            this.accountProvider = accountProvider;
            this.remoteBookmarkService = remoteBookmarkService;
            this.dataGateway = dataGateway;
            this.messageSender = messageSender;
        }

        /// <summary>
        /// Copies content and BookmarkId but not RowId or Deleted, so dest keeps its own row
        /// identity and deletion state; DateSynchonized is set to the local now rather than taken
        /// from src.
        /// </summary>
        private void copyBookmark(BookmarkModel src, BookmarkModel dest)
        {
            dest.BookmarkId = src.BookmarkId;
            dest.ContentCFI = src.ContentCFI;
            dest.DateSynchonized = DateTime.Now;
            dest.DateUpdate = src.DateUpdate;
            dest.IdRef = src.IdRef;
            dest.Note = src.Note;
            dest.PageNumber = src.PageNumber;
            dest.ProductId = src.ProductId;
            dest.Progress = src.Progress;
            dest.UserId = src.UserId;
            dest.Type = src.Type;
        }

        public async Task Handle(Business.Bookmarks.Commands.SynchronizeBookmarks message)
        {
            // An unauthenticated call returns at once, with no sync and no retry scheduled.
            if (!accountProvider.IsAuthenticated)
                return;

            var syncSuccess = false;
            try
            {
                // Only the current account's rows are loaded; ToArray snapshots them so both loops
                // work on the same set.
                var localBookmarks =
                    dataGateway.BookmarkRepository.Find(f => f.UserId == accountProvider.CurrentAccount.Id).ToArray();
                var remoteBookmarks = await remoteBookmarkService.GetBookmarkAsync();

                // A null list skips both passes and leaves syncSuccess false, which schedules a
                // retry.
                if (remoteBookmarks != null)
                {
                    foreach (var remoteBookmark in remoteBookmarks)
                    {
                        // The HasValue check stops a remote bookmark with a null BookmarkId from
                        // matching a local row that was never uploaded.
                        var local =
                            localBookmarks.FirstOrDefault(a => a.BookmarkId == remoteBookmark.BookmarkId && a.BookmarkId.HasValue);

                        // Remote dates are converted to UTC before comparing; only a strictly
                        // newer remote copy overwrites the local row, and a row marked Deleted is
                        // left alone so its pending deletion is handled in the second pass.
                        if (local != null
                            && local.DateUpdate < remoteBookmark.DateUpdate.ToUniversalTime()
                            && !local.Deleted)
                        {
                            copyBookmark(remoteBookmark, local);
                            dataGateway.BookmarkRepository.UpsertBookmark(local);
                        }
                        else if (local == null)
                        {
                            // An Auto bookmark from the server with no id match is reconciled with
                            // the first non-deleted local Auto bookmark of the same product, if
                            // there is one.
                            if (remoteBookmark.Type == BookmarkType.Auto)
                            {
                                var localAuto =
                                    localBookmarks.Where(
                                        w =>
                                        w.ProductId == remoteBookmark.ProductId
                                        && !w.Deleted
                                        && w.Type == remoteBookmark.Type).FirstOrDefault();

                                if (localAuto != null)
                                {
                                    // Example: local Auto at 10:05 against remote at 10:00 puts
                                    // the local content into the remote object; the reverse keeps
                                    // the remote content. Either way the old local row is marked
                                    // Deleted in memory and the second pass removes it.
                                    if (localAuto.DateUpdate > remoteBookmark.DateUpdate.ToUniversalTime())
                                    {
                                        var remoteId = remoteBookmark.BookmarkId;
                                        copyBookmark(localAuto, remoteBookmark);
                                        // copyBookmark overwrites BookmarkId, so the remote id is
                                        // saved beforehand and put back.
                                        remoteBookmark.BookmarkId = remoteId;
                                        localAuto.Deleted = true;
                                    }
                                    else
                                    {
                                        localAuto.Deleted = true;
                                    }
                                }
                            }

                            // The new row takes the remote content and id; it is not in
                            // localBookmarks, so the second pass leaves it alone.
                            local = new BookmarkModel();
                            copyBookmark(remoteBookmark, local);
                            dataGateway.BookmarkRepository.UpsertBookmark(local);
                        }
                    }

					// Envoi
					foreach (var localBookmark in localBookmarks)
					{
						if (!localBookmark.BookmarkId.HasValue && !localBookmark.Deleted)
						{
							// Je n'ai pas de id et je ne doit pas le supprimé => Créer le remote
							var result = await remoteBookmarkService.UpsertBookmarkAsync(localBookmark);
							// On a null result the row keeps no BookmarkId and is tried again on
							// the next sync.
							if (result != null)
							{
								localBookmark.BookmarkId = result.BookmarkId;
								localBookmark.DateSynchonized = DateTime.Now;
								dataGateway.BookmarkRepository.UpsertBookmark(localBookmark);
							}
						}
						else if (!localBookmark.BookmarkId.HasValue && localBookmark.Deleted)
						{
							// Je n'ai pas de id et je doit le supprimé => Supprimer le local
							dataGateway.BookmarkRepository.Delete(localBookmark);
						}
						else if (localBookmark.BookmarkId.HasValue && !localBookmark.Deleted)
						{
							// J'ai un id et je ne doit pas le supprimé => Mettre a jour le remote s'il est plus vieux
							var remoteBookmark = remoteBookmarks.FirstOrDefault(f => f.BookmarkId == localBookmark.BookmarkId);

							// A bookmark with an id that the server no longer lists is treated as
							// deleted remotely and removed locally, even if it has unsent edits.
							if (remoteBookmark == null)
							{
								// Il ne vient pas du serveur => Il a déjà été supprimé
								dataGateway.BookmarkRepository.Delete(localBookmark);
							}else if (localBookmark.DateUpdate > remoteBookmark.DateUpdate.ToUniversalTime())
							{
								// Example: local DateUpdate 10:05 against a remote 10:00 (after
								// UTC conversion) is pushed; equal times are not.
								var result = await remoteBookmarkService.UpsertBookmarkAsync(localBookmark);
								if (result != null)
								{
									localBookmark.BookmarkId = result.BookmarkId;
									localBookmark.DateSynchonized = DateTime.Now;
									dataGateway.BookmarkRepository.UpsertBookmark(localBookmark);
								}
							}
						}
						else if (localBookmark.BookmarkId.HasValue && localBookmark.Deleted)
						{
							// J'ai un id et je doit le supprimé => Supprimé
							var success = await remoteBookmarkService.DeleteBookmarkAsync(localBookmark);
							// A failed remote delete keeps the row marked Deleted, so the next
							// sync tries again.
							if (success)
							{
								dataGateway.BookmarkRepository.Delete(localBookmark);
							}	
						}
					} 

                    // Reached only when the remote list was fetched and both passes finished
                    // without throwing; individual uploads or deletes that returned failure still
                    // count as success here.
                    syncSuccess = true;
                }
            }
            catch (Exception ex)
            {
                ErrorReportingUtility.Report(ex);
            }

            if (!syncSuccess)
            {
                // The retry task is started and not awaited, so Handle returns at once; after the
                // delay it sends a fresh SynchronizeBookmarks command, which BookmarkCommandBus
                // routes back to this handler.
                Task.Factory.StartNew(async () =>
                                {
                                    await Task.Delay(Config.SynchronizeBookmarksDelay);
                                    messageSender.Send(new Business.Bookmarks.Commands.SynchronizeBookmarks());
                                });
            }
        }
    }
}
