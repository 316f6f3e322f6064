/*
 * Loads an image into a view of type T from a local file when one exists, otherwise downloads it
 * once per URL and hands the result to every view waiting on that URL. Three static tables are
 * shared by all instances for the same T: pendingViews maps each view to the URL it last asked
 * for, PendingDownloads maps a URL to the views awaiting it, and PendingCallbacks keeps one
 * callback per view. SetUrlSource registers the request and starts a download only when none is
 * already pending for the URL. DisplayImage, run from the download callback, writes the file,
 * clears the URL entry and applies the image only to views whose latest URL still matches.
 * Subclasses supply SetImage for their view type.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using PelriRia.MobileApp.Business.Reporting;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.Infrastructure;
using PelriRia.MobileApp.Infrastructure.Collections;

namespace PelriRia.MobileApp.Services
{
    public abstract class AsyncImageLoaderServiceBase<T>
        where T : class
    {
        public const string Logtag = "UrlImageViewHelper";
        protected const int AudiobookTag = 127;
        protected const int AudioSignSize = 26;
        protected const int AudioSignMargin = 5;

        /// <summary>
        /// Holds only the most recent URL per view; each new request replaces it, so a late
        /// download for an earlier URL is ignored for that view.
        /// </summary>
        private static readonly HashTable<T, string> pendingViews = new HashTable<T, string>();
        private static readonly HashTable<string, List<T>> PendingDownloads = new HashTable<string, List<T>>();
        private static readonly HashTable<T, Action> PendingCallbacks = new HashTable<T, Action>();
        private static HttpClient webClient = null;

        protected IFileService FileService;
        protected IThreadManager ThreadManager;

        protected IImageDownloadService ImageDownloadService;

        protected AsyncImageLoaderServiceBase(IFileService fileService, IThreadManager threadManager, IImageDownloadService imageDownloadService)
        {

            FileService = fileService;
            ThreadManager = threadManager;
            this.ImageDownloadService = imageDownloadService;
        }

        /// <summary>
        /// Both imageView and callback may be null; with a null view the file is still downloaded
        /// and written but no view is updated.
        /// </summary>
        public void SetUrlSource(T imageView, string url, string filename, bool isAudioBook, int? productCategoryId, int? maxWidth = null, Action callback = null)
        {
            if (imageView != null)
            {
                // Clearing first drops any earlier request for this view, so a download still in
                // flight for another URL cannot overwrite it.
                pendingViews.Remove(imageView);
                PendingCallbacks.Remove(imageView);
            }

            // If SetImage throws here, the exception is swallowed and control falls through to the
            // download path, which fetches the file again.
            if (FileService.FileExists(filename))
            {
                try
                {
                    if (imageView != null)
                        this.SetImage(imageView, filename, productCategoryId, maxWidth);

                    // On this path the callback runs at once on the caller's thread; on the
                    // download path it is posted to the main thread instead.
                    if (callback != null)
                        callback();
                    return;
                }
                catch (Exception)
                {
                }
            }
            if (imageView != null)
            {
                pendingViews.Put(imageView, url);

                if (callback != null)
                    PendingCallbacks.Put(imageView, callback);
            }

            // A second request for a URL already downloading joins the existing list and starts no
            // new download; the list is the same instance the download callback captured, so views
            // added later are still served.
            var existingDownloads = PendingDownloads.Get(url);
            if (existingDownloads != null)
            {
                if (imageView != null)
                    existingDownloads.Add(imageView);
            }
            else
            {
                var downloads = new List<T>();
                if (imageView != null)
                    downloads.Add(imageView);

                PendingDownloads.Put(url, downloads);

                // The closure captures filename, maxWidth and productCategoryId from the first
                // request, so views that join later share these values.
                ImageDownloadService.StartDownload(url, data =>
                {
                    this.DisplayImage(downloads, url, filename, maxWidth, data, ThreadManager, isAudioBook, productCategoryId);
                });
            }
        }

        protected abstract void SetImage(T view, string fileName, int? productCategoryId, int? maxWidth = null);

        private void DisplayImage(List<T> downloads, string url, string filename, int? maxWidth, System.IO.Stream data, IThreadManager threadManager, bool isAudioBook, int? productCategoryId = null)
        {
            try
            {
                // A null or empty stream counts as a failed load: nothing is written and no image
                // is set, but matching views are still cleared and their callbacks still run.
                var loaded = data != null && data.Length > 0;

                if (loaded)
                    FileService.WriteStream(filename, data);

                // Removing the URL before the loop means any later request for this URL starts a
                // fresh download.
                PendingDownloads.Remove(url);

                foreach (T downloadPending in downloads)
                {
                    var pendingUrl = pendingViews.Get(downloadPending);
                    // Skips views that have since asked for another URL or were cleared; their
                    // newer entries in both tables are left untouched.
                    if (!url.Equals(pendingUrl))
                        continue;

                    pendingViews.Remove(downloadPending);

                    if (filename != null && loaded)
                    {

                        SetImage(downloadPending, filename, productCategoryId, maxWidth);
                    }

                    Action action = PendingCallbacks.Get(downloadPending);
                    if (action != null)
                    {
                        threadManager.BeginInvokeOnMainThread(action);
                    }
                    // Removing the callback after use keeps it from firing again on a later
                    // download for the same view.
                    PendingCallbacks.Remove(downloadPending);
                }
            }
            catch (Exception e)
            {
                // Errors are tagged with the URL and reported rather than rethrown, so the
                // download callback never throws.
                UserContext.Current.AddInfo("Image url", url);
                ErrorReportingUtility.Report(e);
            }
        }
    }
}
