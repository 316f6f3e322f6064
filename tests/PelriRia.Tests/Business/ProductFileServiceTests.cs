/*
 * Tests ProductFileService against a data folder that belongs to one test instance. The cases are
 * where an extract that is not yet downloaded is looked for, that a downloaded extract is on disk
 * when its completion handler runs, that a raised cancel reaches the handler for its product, and
 * that IsDownloading reads the list kept in SecureStorage. xUnit builds a new instance for each
 * test, so each test gets its own folder, created in the constructor and deleted in Dispose. The
 * thread manager runs each action at once, so the asserts need no waiting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Helpers;
using PelriRia.MobileApp.Business.LicenseManagement;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.Business.Products.Services.Concretes;
using PelriRia.MobileApp.Business.Services;
using PelriRia.Rest;
using PelriRia.Rest.Models.Products;
using PelriRia.Tests.ViewModels;
using Xamarin.Essentials;
using Xunit;

namespace PelriRia.Tests.Business
{
    /// <summary>
    /// Shares a collection with the other tests that set FileSystem.AppDataDirectory and
    /// SecureStorage, so they never run at the same time.
    /// </summary>
    [Collection("SecureStorage")]
    public class ProductFileServiceTests : IDisposable
    {
        private readonly string dataFolder = Path.Combine(Path.GetTempPath(), "business-tests-" + Guid.NewGuid().ToString("N"));
        private readonly ProductFileService service;

        public ProductFileServiceTests()
        {
            // The folder must exist before Dispose deletes it; Directory.Delete throws on a
            // missing folder.
            Directory.CreateDirectory(dataFolder);
            // Points the static app data folder inside the test's folder, so it goes away with
            // that folder.
            FileSystem.AppDataDirectory = Path.Combine(dataFolder, "files");
            // Null fills each collaborator these tests do not reach.
            service = new ProductFileService(new Files(), null, new Directories(dataFolder), null, null, null, null, new EventSet(new Inline()), null, null);
        }

        public void Dispose()
        {
            // The recursive delete also removes the extracts, books and files subfolders beneath
            // it.
            Directory.Delete(dataFolder, true);
        }

        [Fact]
        public void ExtractNotYetDownloadedIsLookedForInTheExtractFolder()
        {
            var product = new ProductModel { Id = 7, Extract = new ProductExtractModel { Extensions = new List<string> { "pdf" } } };

            // GetExtractInstallDirectory gives dataFolder/extracts, and id 7 with extension pdf
            // gives the name 7.pdf. Only the path is checked; no file is there.
            Assert.Equal(Path.Combine(dataFolder, "extracts", "7.pdf"), service.GetFilePathForProductExtract(product));
        }

        [Fact]
        public async Task ADownloadedExtractIsAtItsPathWhenItsCompletionIsRaised()
        {
            var request = Fake.Of<IProductRequest>(new Dictionary<string, object> { { "GetAsync", Task.FromResult(new ProductGetModel()) }, { "get_Error", new RequestError() } });
            // A second service whose request and hardware are fakes, so the download path has what
            // it calls.
            var downloader = new ProductFileService(new Files(), Fake.Of<IPelririaHardware>(), new Directories(dataFolder), null, null, request, null, new EventSet(new Inline()), null, null);
            var extract = Path.Combine(dataFolder, "extracts", "7.epub");
            // Null means the handler never ran; Assert.True fails on null as well as on false.
            bool? thereAtCompletion = null;
            // The handler checks the file at the moment completion is raised, not after the await
            // returns.
            downloader.Register(7, new DownloadCompleted((s, e) => thereAtCompletion = File.Exists(extract)));

            await downloader.DownloadExtractAsync(new ProductModel { Id = 7, Extract = new ProductExtractModel { Extensions = new List<string> { "epub" } } });

            Assert.True(thereAtCompletion);
        }

        [Fact]
        public void CancelledDownloadReachesItsHandler()
        {
            int? cancelled = null;
            // The handler stores the id it receives, so the assert shows both that it ran and what
            // it got.
            service.Register(7, new DownloadCanceled((s, e) => cancelled = e.ProductId));

            service.Raise(7, this, new DownloadCanceledEventArgs { ProductId = 7 });

            Assert.Equal(7, cancelled);
        }

        [Fact]
        public void ProductInTheDownloadingListIsDownloading()
        {
            // The stored value is a JSON array of product ids as strings. Wait blocks until it is
            // written, before IsDownloading reads it.
            SecureStorage.SetAsync("ProductDownloadsInfo", "[\"7\"]").Wait();

            Assert.True(service.IsDownloading(7));
            // 8 is not in the list, so the answer is false.
            Assert.False(service.IsDownloading(8));
        }

        /// <summary>
        /// Runs each action synchronously on the calling thread, so handlers finish before Raise
        /// returns.
        /// </summary>
        private class Inline : IThreadManager
        {
            public void BeginInvokeOnMainThread(Action action) => action();
        }

        /// <summary>
        /// Roots every install path under the test's folder; for example,
        /// GetBookInstallDirectory(3) gives root/books/3. Members these tests do not call throw.
        /// </summary>
        private class Directories : IStorageDirectories
        {
            private readonly string root;
            public Directories(string root) => this.root = root;
            public string AppDataFolder => root;
            public string GetExtractInstallDirectory() => Path.Combine(root, "extracts");
            public string GetBookInstallDirectory(int userId) => Path.Combine(root, "books", userId.ToString());
            public string GetHomeImageStoragePath(string url) => throw new NotSupportedException();
            public List<int> GetResidualUserIds() => throw new NotSupportedException();
            public string GetProductImagePath(int productId) => throw new NotSupportedException();
            public string GetImagePath(string url) => throw new NotSupportedException();
        }

        /// <summary>
        /// Only FileExists touches the disk; calling any other member throws NotSupportedException,
        /// which makes an unexpected use fail the test.
        /// </summary>
        private class Files : IFileService
        {
            public bool FileExists(string fileName) => File.Exists(fileName);
            public void CreateDirectory(string dataPath) => throw new NotSupportedException();
            public bool DirectoryExists(string dataPath) => throw new NotSupportedException();
            public void DeleteFile(string path) => throw new NotSupportedException();
            public void DeleteDirectory(string path) => throw new NotSupportedException();
            public void WriteAllBytes(string fileName, byte[] data) => throw new NotSupportedException();
            public void WriteStream(string fileName, Stream stream) => throw new NotSupportedException();
            public DateTime GetFolderCreationDateTime(string path) => throw new NotSupportedException();
            public string GetDataPath() => throw new NotSupportedException();
            public string GetImageCacheFolder() => throw new NotSupportedException();
            public byte[] ReadAllBytes(string fileName) => throw new NotSupportedException();
            public string GetDirectoryFromFilePath(string filePath) => throw new NotSupportedException();
            public IEnumerable GetFilesNameInDirectory(string directory, string fileType) => throw new NotSupportedException();
            public List<string> GetFilesInDirectory(string directory, string fileType) => throw new NotSupportedException();
            public void RenameFile(string oldName, string newName) => throw new NotSupportedException();
        }
    }
}
