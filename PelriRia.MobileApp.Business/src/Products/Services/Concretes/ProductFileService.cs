/*
 * Manages the local files of products and their extracts: it builds their install paths, checks
 * which format is on disk, downloads them and deletes them. Downloads write to a ".tmp" file that
 * is renamed to the final path only on success. A list of product ids being downloaded is kept as
 * a JSON string array under one SecureStorage key. SetDownloading adds an id before a download,
 * RemoveFromDownloading drops it in a finally block, and IsDownloading reads the list so a second
 * start can be skipped. Progress and completion go out through the shared event set under keys
 * made from the event kind and the product id, so listeners must Register with that same id. The
 * static dictionaries are shared by all instances and are guarded by one static lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Newtonsoft.Json;
using PCLStorage;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Helpers;
using PelriRia.MobileApp.Business.LicenseManagement;
using PelriRia.MobileApp.Business.Reporting;
using PelriRia.MobileApp.Business.Rights.Services;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.Rest;
using Xamarin.Essentials;

namespace PelriRia.MobileApp.Business.Products.Services.Concretes
{
    public class ProductFileService : IProductFileService
    {
        /// <summary>
        /// Shared by every instance. UpdateDownloadPercentageInfo and SetDownloading add a
        /// placeholder entry (empty name, zeros) here, and no method in this class removes one.
        /// </summary>
        public static readonly Dictionary<int, DownloadBytesProgress> DownloadInfo = new Dictionary<int, DownloadBytesProgress>();
        /// <summary>
        /// Holds the last reported percentage per product id. RemoveFromDownloading drops the entry
        /// when the product leaves the downloading list.
        /// </summary>
        public static readonly Dictionary<int, float> DownloadPercentageInfo = new Dictionary<int, float>();

        /// <summary>
        /// Static, so the dictionaries and the read-modify-write of the stored id list are
        /// serialized across all instances, not just this one.
        /// </summary>
        private static readonly object locker = new object();
        private readonly IFileService fileService;
        private readonly IPelririaHardware hardware;
        private readonly IStorageDirectories storageDirectories;
        private readonly IAccountProvider accountProvider;
        private readonly IProductRequest productRequest;

        private readonly IEventSet events;
        private readonly IThreadManager threadManager;

        private readonly int id;
        private static int lastId = 0;
        private readonly IProductRightsProvider rightsProvider;
        private readonly IProductExtensions productExtentions;
        private IMessageSender _messageSender;
        private IProductSecurityService _productSecurityService;

        public ProductFileService(IFileService fileService, IPelririaHardware hardware, IStorageDirectories storageDirectories, IAccountProvider accountProvider, IMessageSender messageSender, IProductRequest productRequest, IThreadManager threadManager, IEventSet events, IProductRightsProvider rightsProvider, IProductExtensions productExtentions)
        {
            _messageSender = messageSender;
            // Built here instead of injected, from the account provider, the product request and a
            // fresh CryptographyService. Only DownloadProductAsync uses it, for encrypted download
            // links.
            _productSecurityService = new ProductSecurityService(accountProvider, productRequest, new CryptographyService());
            this.storageDirectories = storageDirectories;
            this.accountProvider = accountProvider;
            this.productRequest = productRequest;
            this.fileService = fileService;
            this.hardware = hardware;
            this.threadManager = threadManager;
            // Increments the static counter, then stores the new value, so the first instance gets
            // 1 and the next gets 2.
            id = lastId = lastId + 1;

            this.events = events;
            this.rightsProvider = rightsProvider;
            this.productExtentions = productExtentions;
        }

        /// <summary>
        /// Blocks on the SecureStorage read through .Result while holding the lock. Ids are stored
        /// as strings, so the lookup compares id.ToString(). A missing or empty key means nothing
        /// is downloading and gives false.
        /// </summary>
        public bool IsDownloading(int id)
        {
            lock (locker)
            {
                var chainedDownloads = SecureStorage.GetAsync("ProductDownloadsInfo").Result;
                if (!String.IsNullOrEmpty(chainedDownloads))
                {
                    var keys = JsonConvert.DeserializeObject<List<string>>(chainedDownloads);
                    return keys.Contains(id.ToString());
                }
                return false;
                

            }
        }

        public void UpdateDownloadPercentageInfo(int productId, float percentage)
        {
            lock (locker)
            {
                // Both dictionaries get an entry for the product, so later readers of either one
                // find the key.
                if (!DownloadInfo.ContainsKey(productId))
                {
                    DownloadInfo.Add(productId, new DownloadBytesProgress(String.Empty, 0, 0));
                }
                if (!DownloadPercentageInfo.ContainsKey(productId))
                {
                    DownloadPercentageInfo.Add(productId, 0);
                }
                // The earlier Add puts in 0 only to create the key; this assignment sets the real
                // value.
                DownloadPercentageInfo[productId] = percentage;
            }
        }

        public float GetDownloadPercentageForProduct(int productId)
        {
            // A product with no entry reads as 0, for example after RemoveFromDownloading has
            // cleared it.
            if (!DownloadPercentageInfo.ContainsKey(productId))
            {
                return 0;
            }

            return DownloadPercentageInfo[productId];
        }

        #region Event

        public void Register(int id, Delegate handler)
        {
            lock (locker)
            {
                // The key is the delegate's kind plus the id. A DownloadProgress handler for
                // product 42 is stored under "DownloadProgress42", and any other delegate type
                // goes under plain "42". Raise builds keys the same way, so the two must stay in
                // step.
                if (handler is DownloadProgress)
                    events.Add("DownloadProgress" + id, handler);
                else if (handler is DownloadCompleted)
                    events.Add("DownloadCompleted" + id, handler);
                else if (handler is ErrorOccuredOnDownload)
                    events.Add("ErrorOccuredOnDownload" + id, handler);
                else if (handler is DownloadCanceled)
                    events.Add("DownloadCanceled" + id, handler);
                else
                    events.Add(id.ToString(), handler);
            }
        }

        public void Remove(int id, Delegate handler)
        {
            lock (locker)
            {
                // The handler must be of the same delegate type it was registered with, or the key
                // differs and nothing is removed.
                if (handler is DownloadProgress)
                    events.Remove("DownloadProgress" + id, handler);
                else if (handler is DownloadCompleted)
                    events.Remove("DownloadCompleted" + id, handler);
                else if (handler is ErrorOccuredOnDownload)
                    events.Remove("ErrorOccuredOnDownload" + id, handler);
                else if (handler is DownloadCanceled)
                    events.Remove("DownloadCanceled" + id, handler);
                else
                    events.Remove(id.ToString(), handler);
            }
        }

        public void Raise(int id, object sender, EventArgs e)
        {
            lock (locker)
            {
                // The key is chosen by the type of the event args and the handler runs on the UI
                // thread. The downloads below raise only progress and completion; they signal
                // failure with a progress event whose Percent is null.
                if (e is DownloadProgressEventArgs)
                    events.RaiseOnUI("DownloadProgress" + id, sender, e);
                else if (e is DownloadCompletedEventArgs)
                    events.RaiseOnUI("DownloadCompleted" + id, sender, e);
                else if (e is DownloadErrorEventArgs)
                    events.RaiseOnUI("ErrorOccuredOnDownload" + id, sender, e);
                else if (e is DownloadCanceledEventArgs)
                    events.RaiseOnUI("DownloadCanceled" + id, sender, e);
                else
                    events.RaiseOnUI(id.ToString(), sender, e);
            }
        }

        #endregion

        #region Manage Downloadings
        protected void SetDownloading(int id)
        {
            
            lock (locker)
            {
                // Read-modify-write of the stored list under the lock, so concurrent calls don't
                // drop each other's ids.
                var chainedDownloads = SecureStorage.GetAsync("ProductDownloadsInfo").Result;
                var needToAdd = new List<string>();
                if (!String.IsNullOrEmpty(chainedDownloads))
                {
                    needToAdd = JsonConvert.DeserializeObject<List<string>>(chainedDownloads);
                }
                // Duplicates are skipped. A stored ["7"] becomes ["7","12"] after
                // SetDownloading(12), and stays the same after a second call.
                if (!needToAdd.Contains(id.ToString()))
                {
                    needToAdd.Add(id.ToString());
                }
                var newChainedDownloads = JsonConvert.SerializeObject(needToAdd);
                var e = SecureStorage.SetAsync("ProductDownloadsInfo", newChainedDownloads);
                // Creates the placeholder progress entry the first time the product is marked as
                // downloading.
                if (!DownloadInfo.ContainsKey(id))
                    DownloadInfo.Add(id, new DownloadBytesProgress(String.Empty, 0, 0));
            }
        }

        public void ClearDownloadingKeys()
        {
            // Removes the whole key, so IsDownloading then returns false for every id. The
            // progress dictionaries are left as they are.
            SecureStorage.Remove("ProductDownloadsInfo");
            
        }

        protected void RemoveFromDownloading(int id)
        {
            lock (locker)
            {
                var chainedDownloads = SecureStorage.GetAsync("ProductDownloadsInfo").Result;
                if (!String.IsNullOrEmpty(chainedDownloads))
                {
                    var keys = JsonConvert.DeserializeObject<List<string>>(chainedDownloads);
                    // An id that is not in the list leaves the list unchanged, and it is still
                    // written back.
                    keys.Remove(id.ToString());
                    string newChainedDownloads = JsonConvert.SerializeObject(keys);

                    var e = SecureStorage.SetAsync("ProductDownloadsInfo", newChainedDownloads);
                    
                }
                // Drops the stored percentage, so GetDownloadPercentageForProduct falls back to 0
                // for this product.
                if (DownloadPercentageInfo.ContainsKey(id))
                    DownloadPercentageInfo.Remove(id);
            }
        }
        #endregion

        #region IProductFileService Members

        public bool IsFileAvailableInLocal(ProductModel product)
        {
            return IsProductFileAvailableInLocal(product);
        }

        public bool IsExtractFileAvailableInLocal(ProductModel product)
        {
            return IsExtractFileAvailableInLocal(product.Id);
        }

        public bool IsExtractFileAvailableInLocal(int productId)
        {
            // Extract paths do not depend on the account. A file in any of the three formats
            // counts as available.
            var epubPath = GetFilePathForExtractId(productId, "epub");
            var pdfPath = GetFilePathForExtractId(productId, "pdf");
            var mp3Path = GetFilePathForExtractId(productId, "mp3");

            return fileService.FileExists(epubPath) ||
                   fileService.FileExists(pdfPath) ||
                   fileService.FileExists(mp3Path);
        }

        public bool IsProductFileAvailableInLocal(ProductModel product)
        {
            return IsProductFileAvailableInLocal(product.Id);
        }

        public bool IsProductFileAvailableInLocal(int productId)
        {
            var epubPath = GetFilePathForProductId(productId, "epub");
            var pdfPath = GetFilePathForProductId(productId, "pdf");
            var mp3Path = GetFilePathForProductId(productId, "mp3");

            // With the default "epub" extension this resolves to the same account directory and
            // file name as epubPath.
            var fixedEpubPath = GetInstalledEpubPath(productId, "epub");

            return fileService.FileExists(epubPath) ||
                   fileService.FileExists(fixedEpubPath) ||
                   fileService.FileExists(pdfPath) ||
                   fileService.FileExists(mp3Path);
        }

        public void Delete(int productId)
        {
            // Returns the first format found on disk, or null when none exists, in which case
            // there is nothing to delete.
            var pathFile = GetFilePathForProductId(productId);
            if (String.IsNullOrEmpty(pathFile)) return;
            fileService.DeleteFile(pathFile);

            //Deal with mp3 folder
            if (pathFile.Contains("mp3"))
            {
                var folderForAudio = Path.ChangeExtension(pathFile, null);
                fileService.DeleteDirectory(folderForAudio);
            }
        }

        public string GetFilePathForProduct(ProductModel product)
        {
            // Formats already on disk are tried in the order epub, pdf, mp3, and the first one
            // that exists wins.
            var epubPath = GetFilePathForProductId(product.Id, "epub");
            if (fileService.FileExists(epubPath))
            {
                return epubPath;
            }

            var pdfPath = GetFilePathForProductId(product.Id, "pdf");
            if (fileService.FileExists(pdfPath))
            {
                return pdfPath;
            }

            var mp3Path = GetFilePathForProductId(product.Id, "mp3");
            if (fileService.FileExists(mp3Path))
            {
                return mp3Path;
            }
            
            // When nothing is on disk, the preferred format is taken from the product's extensions
            // in the same order. Extensions ["mp3","pdf"] give "pdf", and a product with none of
            // the three throws.
            var extension = product.Extensions.FirstOrDefault(c => c == "epub") ?? product.Extensions.FirstOrDefault(c => c == "pdf") ?? product.Extensions.FirstOrDefault(c => c == "mp3");
            if (extension == null)
                throw new ArgumentException("Can't find a valid format to download");

            // After this point, we don't know the path
            //
            // From here we don't know if the link have the EPUB folder and we don't want to create it
            // because this piece of code its use to know if the product its in the devices, if we create a folder
            // it will always return true

            return GetFilePathForProductId(product.Id, extension);
        }

        /// <summary>
        /// Same search on disk as GetFilePathForProduct, but it returns null instead of building a
        /// path for a file that is not there.
        /// </summary>
        public string GetFilePathForProductId(int id)
        {
            var epubPath = GetFilePathForProductId(id, "epub");
            if (fileService.FileExists(epubPath))
            {
                return epubPath;
            }

            var pdfPath = GetFilePathForProductId(id, "pdf");
            if (fileService.FileExists(pdfPath))
            {
                return pdfPath;
            }
            
            var mp3Path = GetFilePathForProductId(id, "mp3");
            if (fileService.FileExists(mp3Path))
            {
                return mp3Path;
            }

            return null;
        }

        public string GetFilePathForProductExtract(ProductModel product)
        {
            // Extracts consider only epub and pdf, and a product without an extract throws before
            // any path is built.
            if (product.Extract == null)
                throw new InvalidOperationException("This product don't have extract");

            var epubPath = GetFilePathForExtractId(product.Id, "epub");
            if (fileService.FileExists(epubPath))
            {
                return epubPath;
            }

            var pdfPath = GetFilePathForExtractId(product.Id, "pdf");
            if (fileService.FileExists(pdfPath))
            {
                return pdfPath;
            }

            var extensions = product.Extract.Extensions;
            var extension = 
                extensions.FirstOrDefault(c => c == "epub") ?? 
                extensions.FirstOrDefault(c => c == "pdf");

            if (extension == null)
                throw new ArgumentException("Can't find a valid format to download");

            // After this point, we don't know the path
            //
            // From here we don't know if the link have the EPUB folder and we don't want to create it
            // because this piece of code its use to know if the product its in the devices, if we create a folder
            // it will always return true

            return GetFilePathForExtractId(product.Id, extension);
        }

        public string GetFilePathForExtractId(int id, string extension)
        {
            // Example: install directory "/x", id 42 and "pdf" give "/x/42.pdf".
            var directory = storageDirectories.GetExtractInstallDirectory();
            return Path.Combine(directory, $"{id}.{extension}");
        }

        public string GetFilePathForProductId(int id, string extension)
        {
            // Needs a current account, because each account has its own book install directory.
            var directory = storageDirectories.GetBookInstallDirectory(accountProvider.CurrentAccount.Id);
            return Path.Combine(directory, $"{id}.{extension}");
        }

        public string GetInstalledEpubPath(int id, string extension = "epub")
        {
            var directory = storageDirectories.GetBookInstallDirectory(accountProvider.CurrentAccount.Id);
            return Path.Combine(directory, $"{id}.{extension}");
        }

        public async Task<string> GetExtractExtension(ProductModel product)
        {
            // The book is fetched from the server on every call to read its ThemeId. Epub is
            // chosen first unless the theme id is in this list and the extract offers pdf. For
            // example, extensions [epub,pdf] with ThemeId 23 give "pdf", and with ThemeId null
            // give "epub". The result is null when neither format is offered.
            var fixedLayoutThemes = new[] { 23, 114, 115, 116, 24, 22 };
            var book = await productRequest.GetAsync(product.Id);
            var isFixedLayout = book.ThemeId.HasValue && fixedLayoutThemes.Contains(book.ThemeId.Value);
            var extensions = product.Extract.Extensions;
            var extension =
                extensions.FirstOrDefault(c => c == "epub") ??
                extensions.FirstOrDefault(c => c == "pdf");

            if (isFixedLayout && extensions.Contains("pdf"))
                extension = "pdf";

            return extension;
        }

        public async Task DownloadExtractAsync(ProductModel product)
        {
            var deviceId = hardware.GetUniqueIdentifier();
            // The device id header is set on the shared request object before it is used for this
            // download.
            productRequest.SetHeader("X-DeviceId", deviceId);

            var extension = await GetExtractExtension(product);
            if (extension == null)
                throw new ArgumentException("Can't find a valid format to download");

            var filePath = GetFilePathForExtractId(product.Id, extension);
            // The download goes to a temporary file. Only a successful run renames it to filePath,
            // so a partial file never sits at the path the availability checks look at.
            var tempPath = filePath + ".tmp";

            // The id is marked as downloading before the file is created. The finally below
            // removes it once the stream work ends, whether it finished or threw.
            SetDownloading(product.Id);
            // ReplaceExisting overwrites a ".tmp" file left by an earlier attempt.
            var file = await PCLStorage.FileSystem.Current.LocalStorage.CreateFileAsync(tempPath, CreationCollisionOption.ReplaceExisting);

            var error = false;
            try
            {
                // A small non-zero first value so listeners can show that the download has started
                // before the first report arrives.
                Raise(product.Id, this, new DownloadProgressEventArgs { Percent = 0.01f, ProductId = product.Id });
                using (var stream = await file.OpenAsync(PCLStorage.FileAccess.ReadAndWrite))
                {
                    // The progress callback raises progress for each report. Completion is raised
                    // after the rename below, once the extract is at its final path.
                    await productRequest.DownloadExtractToStreamAsync(product.Id, extension, stream, new DownloadProgressHanlder(c =>
                    {
                        Raise(product.Id, this, new DownloadProgressEventArgs { Percent = c.PercentComplete, ProductId = product.Id });
                    }));
                }
            }
            catch (Exception ex)
            {
                // The exception is reported and not rethrown. Callers learn the outcome only
                // through the raised events.
                error = true;
                ErrorReportingUtility.Report(ex);
            }
            finally
            {
                RemoveFromDownloading(product.Id);
            }
            
            //if there was no error and the thing isn't expired and the app doesn't have force update
            if (!error && productRequest.Error?.Messages.Any() == false && productRequest.Error?.StatusCode != 403)
            {
                await file.RenameAsync(filePath, NameCollisionOption.ReplaceExisting);
                Raise(product.Id, this, new DownloadCompletedEventArgs { ProductId = product.Id });
            }
            // On failure, listeners get a progress event with Percent null and the temporary file
            // is deleted.
            if (error || (productRequest.Error != null && (productRequest.Error.Messages.Any() || productRequest.Error.StatusCode == 403)))
            {
                Raise(product.Id, this, new DownloadProgressEventArgs { Percent = null, ProductId = product.Id });
                await file.DeleteAsync();

            }
        }

        public async Task DownloadProductWithStreamAsync(ProductModel product)
        {

            // A product already in the stored list is not started again. Task.Yield keeps the
            // method asynchronous before it returns.
            if (IsDownloading(product.Id))
            {
                await Task.Yield();
                return;
            }

            var deviceId = hardware.GetUniqueIdentifier();
            productRequest.SetHeader("X-DeviceId", deviceId);

            // The format preference is epub, then pdf, then mp3, the same order as
            // GetProductExtension.
            var extension = product.Extensions.FirstOrDefault(c => c == "epub") ?? product.Extensions.FirstOrDefault(c => c == "pdf") ?? product.Extensions.FirstOrDefault(c => c == "mp3");
            if (extension == null)
                throw new ArgumentException("Can't find a valid format to download");

            var filePath = GetFilePathForProductId(product.Id, extension);
            var tempPath = filePath + ".tmp";

            SetDownloading(product.Id);
            var file = await PCLStorage.FileSystem.Current.LocalStorage.CreateFileAsync(tempPath, CreationCollisionOption.ReplaceExisting);

            var error = false;
            
            try
            {
                using (var stream = await file.OpenAsync(PCLStorage.FileAccess.ReadAndWrite))
                {
                    // Progress starts at 0.1, and the callback below clamps earlier reports up to
                    // it so the value never drops: 0.03 is shown as 0.1, 0.4 as 0.4.
                    Raise(product.Id, this, new DownloadProgressEventArgs { Percent = 0.1f, ProductId = product.Id });
                    await
                        productRequest.DownloadFileToStreamAsync(product.Id, extension, stream,
                            new DownloadProgressHanlder(c =>
                            {
                                // Each report is posted to the main thread, and Raise then uses
                                // RaiseOnUI as well.
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    Raise(product.Id, this,
                                                new DownloadProgressEventArgs
                                                {
                                                    Percent = c.PercentComplete < 0.1f ? 0.1f : c.PercentComplete,
                                                    ProductId = product.Id
                                                });
                                });
                            }));
                    
                }
            }
            catch (Exception ex)
            {
                error = true;
                ErrorReportingUtility.Report(ex);
            }
            finally
            {
                RemoveFromDownloading(product.Id);
            }

            //if there was no error and the thing isn't expired and the app doesn't have force update
            if (!error && productRequest.Error?.Messages.Any() == false && productRequest.Error?.StatusCode != 403)
            {
                // Same success rule and cleanup as DownloadExtractAsync, applied to the product
                // file in the account's book directory.
                await file.RenameAsync(filePath, NameCollisionOption.ReplaceExisting);
                Raise(product.Id, this, new DownloadCompletedEventArgs { ProductId = product.Id });
            }
            if (error || (productRequest.Error != null && (productRequest.Error.Messages.Any() || productRequest.Error.StatusCode == 403)))
            {
                Raise(product.Id, this, new DownloadProgressEventArgs { Percent = null, ProductId = product.Id });
                await file.DeleteAsync();

            }
        }

        public string GetProductExtension(ProductModel product)
        {
            // Returns null when the product offers none of epub, pdf or mp3.
            var extension = product.Extensions.FirstOrDefault(c => c == "epub") ?? product.Extensions.FirstOrDefault(c => c == "pdf") ?? product.Extensions.FirstOrDefault(c => c == "mp3");

            return extension;
        }

        public async Task DownloadProductAsync(ProductModel product)
        {
            // Unlike the stream download, this method does not transfer the file itself. It
            // fetches a download link and hands the work over through MessagingCenter.
            if (IsDownloading(product.Id))
            {
                return;
            }


            string extension = GetProductExtension(product);
            var linkOutputModel = await productRequest.GetProductDownloadLinkForMobileAppAsync(product.Id);
            var filePath = GetFilePathForProductId(product.Id, extension);

            
            // The id is marked as downloading here, and nothing in this method removes it again.
            // RemoveFromDownloadingList is the public way to do so.
            SetDownloading(product.Id);
            // Subscribers to "StartBackgroundDownload" get the link, the ".tmp" target path, the
            // id and the whole product.
            MessagingCenter.Instance.Send<object, DownloadProductBackgroundMessage>(this, "StartBackgroundDownload", new DownloadProductBackgroundMessage
            {
                DownloadUrl = linkOutputModel.Url,
                FilePath = filePath + ".tmp",
                ProductId = product.Id,
                Product = product
            });
            // For encrypted links, the password lookup runs with the link's document format id
            // after the message has been sent.
            if (linkOutputModel.Encrypted)
            {
                var passwordV2 = await _productSecurityService.GetPasswordV2(product, linkOutputModel.DocumentFormatId);
            }
        }

        /// <summary>
        /// Public wrapper so code outside the class can clear a product's downloading mark and
        /// stored percentage.
        /// </summary>
        public void RemoveFromDownloadingList(int productId)
        {
            RemoveFromDownloading(productId);
        }

        /// <summary>
        /// The payload of the background download message. FilePath already carries the ".tmp"
        /// suffix.
        /// </summary>
        public class DownloadProductBackgroundMessage
        {
            public string DownloadUrl { get; set; }
            public string FilePath { get; set; }
            public int ProductId { get; set; }
            public ProductModel Product { get; set; }
        }

        public void DeleteExpiredAudioFiles(List<ProductModel> ProductModels)
        {
            foreach (var item in ProductModels)
            {
                // Resolving the path can throw ArgumentException for a product with no file on
                // disk and no known format, which stops the loop for the remaining products.
                var epubPath = GetFilePathForProduct(item);
                var direcoryPath = fileService.GetDirectoryFromFilePath(epubPath);
                // Audio content sits in a folder named by the product id next to the file:
                // "/books/42.mp3" leads to "/books/42".
                var subAudioPath = direcoryPath + "/" + item.Id.ToString();
                if (fileService.FileExists(epubPath))
                    fileService.DeleteFile(epubPath);
                if (fileService.DirectoryExists(subAudioPath))
                    fileService.DeleteDirectory(subAudioPath);
            }
        }

        #endregion
    }
}
