/*
 * Deletes locally installed book content for each user in two passes that share one listing step
 * and one delete path. StartDelayedClean waits, then runs DeleteTemporaryBooks for every user id
 * the storage directories report, removing old books not kept for offline use.
 * DeleteAllExpiredRightsBooks runs DeleteExpiredRightsBooks for each user, removing books the
 * security service no longer grants. Both passes get their candidates from GetInstalledBooks and
 * remove each one with DeleteBook followed by DeleteBookImagesCache. A static locked product id,
 * shared by all instances and set through LockProduct and UnLockProduct, exempts one product from
 * the temporary pass.
 */
namespace PelriRia.MobileApp.Infrastructure.LocalBookStorage
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using Business.Offlines;
    using Business.Products.Services;
    using Business.Reporting;
    using Business.Services;
    using EventSourcing.Monitoring;
    using Persistence.Repositories;
    using PCLStorage;

    /// <summary>
    /// Removes per-user book folders that are temporary downloads older than an age limit, or whose
    /// product right is no longer granted. Each book is a subfolder or an "id.ext" file of the
    /// user's install directory, named by its numeric product id.
    /// </summary>
    public class BookFilesCleaner : IMonitored
    {
        private readonly IOfflineRepository offlineStorage;
        private readonly IMonitor monitor;
        private readonly IStorageDirectories storageDirectories;
        private readonly IProductSecurityService securityService;
        private readonly INetworkStatusService networkStatusService;
        private readonly IFileService fileService;

        public BookFilesCleaner(IOfflineRepository offlineStorage, IMonitor monitor, IStorageDirectories storageDirectories, IProductSecurityService securityService, INetworkStatusService networkStatusService, IFileService fileService)
        {
            this.storageDirectories = storageDirectories;
            this.securityService = securityService;
            this.networkStatusService = networkStatusService;
            this.fileService = fileService;
            this.offlineStorage = offlineStorage;
            this.monitor = monitor;
        }

        /// <summary>
        /// Declared async void: the caller gets control back at the first await and has no task to
        /// await or to catch errors from. A null filesAge is passed on as is, so
        /// DeleteTemporaryBooks applies its one-day default.
        /// </summary>
        public async void StartDelayedClean(TimeSpan delay, TimeSpan? filesAge = null)
        {
            await Task.Delay(delay);
            var userIds = storageDirectories.GetResidualUserIds();
            foreach (var id in userIds)
                await DeleteTemporaryBooks(id, filesAge);
        }

        public async Task DeleteAllExpiredRightsBooks()
        {
            var userIds = storageDirectories.GetResidualUserIds();
            foreach (var id in userIds)
                await DeleteExpiredRightsBooks(id);
        }

        public async Task DeleteBookImagesCache(int userId, int productId)
        {
            var basedirectory = storageDirectories.GetBookInstallDirectory(userId);
            // The cache sits in an "imagescache" subfolder of the book's id folder, for example
            // install directory/42/imagescache. It is looked up by this path even for books stored
            // as an "id.ext" file.
            var path = Path.Combine(basedirectory, productId.ToString(), "imagescache");
            var folder = await FileSystem.Current.GetFolderFromPathAsync(path);
            // A null lookup result means there is no cache, and nothing is deleted.
            if (folder != null)
                await folder.DeleteAsync();
        }

        /// <summary>
        /// Deletes a book's folder, or its "id.ext" file when the path is no folder.
        /// </summary>
        private async Task DeleteBook(BookInstallationInfos book)
        {
            var folder = await FileSystem.Current.GetFolderFromPathAsync(book.Path);
            if (folder == null)
                fileService.DeleteFile(book.Path);
            else
                await folder.DeleteAsync();
        }

        public async Task DeleteExpiredRightsBooks(int userId)
        {
            // Books are listed before the network wait, so books installed during the wait are not
            // checked in this run.
            var books = await GetInstalledBooks(userId);
            // Polls once a minute with no limit, so the task does not complete while the network
            // stays unavailable.
            while (!await networkStatusService.IsNetworkAvailable())
                await Task.Delay(TimeSpan.FromMinutes(1));
            foreach (var book in books)
            {
                // Books whose right is still granted are left alone. Otherwise the book folder or
                // file and its image cache are both deleted.
                if (await securityService.HasRightAsync(book.ProductId))
                {
                }
                else
                {
                    await DeleteBook(book);
                    await DeleteBookImagesCache(userId, book.ProductId);
                }
            }
        }

        /// <summary>
        /// Static, so the lock and the locked id are shared by every instance; 0 is the value
        /// UnLockProduct stores when no product is locked.
        /// </summary>
        private static readonly object locker = new object();
        private static int lockedProduct = 0;
        
        public async Task DeleteTemporaryBooks(int userId, TimeSpan? age = default(TimeSpan?))
        {
            int exceptedProduct;
            lock (locker)
            {
                // Read once per run, so a LockProduct call made after this point does not spare
                // that product until the next run.
                exceptedProduct = lockedProduct;
            }
            var expiry = age ?? TimeSpan.FromDays(1);
            // With the default of one day, a book dated 30 hours before DateTime.UtcNow counts as
            // old (30h > 24h), while one dated 23 hours ago is kept.
            var oldBooks = (await GetInstalledBooks(userId)).Where(i => DateTime.UtcNow - i.InstallationDate > expiry).ToList();
            // Products in the offline repository are never deleted by this pass, whatever their
            // age.
            var offlines = offlineStorage.All().Select(e => e.Product.Id).ToList();
            var toRemove = oldBooks.Where(b => !offlines.Contains(b.ProductId)).ToList();
            foreach (var book in toRemove)
            {
                var id = Guid.Empty;
                // Each book has its own try, so a failed delete is reported and the loop goes on
                // with the next book.
                try
                {
                    if (book.ProductId == exceptedProduct)
                    {
                        continue;
                    }
                    // The watchdog entry opens before the delete and is acknowledged only after
                    // both the book and its image cache are gone; on an exception, the same id
                    // goes to WatchdogException.
                    id = this.WatchdogBegin("DeleteTemporaryBooks", "Delete temporary book: " + book.ProductId);
                    await DeleteBook(book);
                    await DeleteBookImagesCache(userId, book.ProductId);
                    this.WatchdogAck("DeleteTemporaryBooks", "",id:id);
                }
                catch (Exception e)
                {
                    ErrorReportingUtility.Report(e);
                    this.WatchdogException("DeleteTemporaryBooks", e, id);
                }
            }
        }

        /// <summary>
        /// Only subfolders whose trimmed name parses as an int count: "123" becomes product 123,
        /// and "abc" is ignored; so do files named so with one extension, "123.epub". A missing
        /// install directory or any error gives an empty list, so callers then delete nothing.
        /// </summary>
        public async Task<List<BookInstallationInfos>> GetInstalledBooks(int userId)
        {
            try
            {
                var installDirectory = storageDirectories.GetBookInstallDirectory(userId);
                // Any result other than FolderExists, including a file at that path, gives an
                // empty list.
                if (await FileSystem.Current.LocalStorage.CheckExistsAsync(installDirectory) != ExistenceCheckResult.FolderExists)
                    return new List<BookInstallationInfos>();

                var root = await FileSystem.Current.LocalStorage.GetFolderAsync(installDirectory);

                var productFolders = (await root.GetFoldersAsync())
                    .Select(f =>
                    {
                        int nb;
                        var validId = int.TryParse(f.Name.Trim(), out nb);
                        // The creation date is read for every subfolder, including those later
                        // dropped for a non-numeric name.
                        var creation = fileService.GetFolderCreationDateTime(f.Path);
                        return new
                        {
                            Name = nb,
                            Path = f.Path,
                            IsValidProductId = validId,
                            Creation = creation
                        };
                    })
                    .Where(r => r.IsValidProductId)
                    .Select(e => new BookInstallationInfos
                    {
                        Path = e.Path,
                        InstallationDate = e.Creation,
                        ProductId = e.Name
                    })
                    .ToList();
                // Books kept as "id.ext" files, as ProductFileService stores them, dated by the file's time.
                productFolders.AddRange(fileService.GetFilesInDirectory(installDirectory, "*")
                    .Where(f => int.TryParse(Path.GetFileNameWithoutExtension(f), out _))
                    .Select(f => new BookInstallationInfos
                    {
                        Path = f,
                        InstallationDate = fileService.GetFolderCreationDateTime(f),
                        ProductId = int.Parse(Path.GetFileNameWithoutExtension(f))
                    }));

                return productFolders;
            }
            catch (Exception ex)
            {
                ErrorReportingUtility.Report(ex);
                return new List<BookInstallationInfos>();
            }
        }

        /// <summary>
        /// Only one product can be locked at a time; a second call replaces the first id.
        /// </summary>
        public void LockProduct(int id)
        {
            lock (locker)
            {
                lockedProduct = id;
            }
        }

        /// <summary>
        /// Clears the lock, whichever id was set.
        /// </summary>
        public void UnLockProduct()
        {
            lock (locker)
            {
                lockedProduct = 0;
            }
        }

        public string Channel => GetType().FullName;

        public IMonitor Monitor => monitor;
    }

    /// <summary>
    /// One installed book as found on disk. Path is the folder or file to delete, ProductId comes
    /// from its name, and InstallationDate is what the temporary pass measures against
    /// DateTime.UtcNow.
    /// </summary>
    public class BookInstallationInfos
    {
        public DateTime InstallationDate { get; set; }
        public int ProductId { get; set; }
        public string Path { get; set; }
    }
}
