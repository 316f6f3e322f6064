/*
 * Downloads one product file in the background as an Android IntentService and reports progress
 * both in a system notification and through IProductFileService events. A start intent carries the
 * product and the download message as UTF-8 JSON bytes. These are deserialized into fields, the
 * target path is checked for a lock, a first notification and progress event go out, and a
 * WebClient saves the URL's content to the path. Progress callbacks refresh the notification and
 * raise throttled events; success strips the file's extension and raises a completed event, while
 * failure reports an error and deletes the file. A cancel intent relies on the product and client
 * fields set by an earlier start on the same instance.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using MvvmCross;
using Newtonsoft.Json;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.Business.Products.Services;
using PelriRia.MobileApp.Business.Products.Services.Concretes;
using PelriRia.MobileApp.Business.Reporting;
using Xamarin.Essentials;
using System.Text;
using PelriRia.MobileApp.Android.Views;
using Android.Util;

namespace PelriRia.MobileApp.Android.Services
{
    [Service(IsolatedProcess = false)]
    public class ProductFileDownloadService : IntentService
    {
        /// <summary>
        /// Action of the intent that asks the running service to cancel; the product id travels
        /// under ProductIdExtraKey.
        /// </summary>
        private const string CancelDownloadAction = "CancelDownloadIntentAction";
        private const string ProductIdExtraKey = "ProductIdExtra";

        private ProductModel _product;
        private Handler _handler;
        private Action _runnable;
        private IProductFileService _productFileService;
        private NotificationManager _notificationManager;
        private ProductFileService.DownloadProductBackgroundMessage _productDownloadMessage;
        private Stream _fileStream;
        private float _lastPercentage;
        private bool _hasStartedDownload;
        private WebClient _client;

        private NotificationManager NotificationManager
        {
            get
            {
                if (_notificationManager is null)
                {
                    _notificationManager =
                    (NotificationManager)ApplicationContext.GetSystemService(Context.NotificationService);
                }

                return _notificationManager;
            }
        }

        /// <summary>
        /// Progress posted before any bytes arrive, so the notification and listeners show the
        /// download as started.
        /// </summary>
        private float _initialProgress = 0.01f;
        private int _bufferSize = 5120000;

        public ProductFileDownloadService() : base("ProductFileDownloadService")
        {
        }

        /// <summary>
        /// Returning null makes the service unbindable; it is driven only through started intents.
        /// </summary>
        public override IBinder OnBind(Intent intent)
        {
            return null;
        }

        protected override async void OnHandleIntent(Intent intent)
        {
            // A cancel takes effect only when its product id (0 if the extra is absent) matches
            // the product being downloaded; any other intent starts a download.
            if (intent != null && intent.Action != null && intent.Action.Equals(CancelDownloadAction))
            {
                var productId = intent.GetIntExtra(ProductIdExtraKey, 0);

                if (productId == _product.Id)
                {
                    // StopDownload is async void and returns at its delay, so the canceled event
                    // and CancelAsync run before the notification is removed.
                    StopDownload();
                    _productFileService.Raise(_product.Id, _productFileService,
                        new DownloadCanceledEventArgs {ProductId = _product.Id});

                    _client.CancelAsync();
                }
            }
            else
            {
                await StartDownload(intent);
            }
        }

        private void LogIssue(string message)
        {
        }

        private async Task StartDownload(Intent intent)
        {
            // Both extras hold UTF-8 JSON; a missing extra yields null, which makes
            // Encoding.GetString throw.
            byte[] productByteArray = intent.GetByteArrayExtra("ProductExtra");
            byte[] downloadMessageByteArray = intent.GetByteArrayExtra("ProductDownloadServiceExtra");
            string productExtra = Encoding.UTF8.GetString(productByteArray);
            string productDownloadServiceExtra = Encoding.UTF8.GetString(downloadMessageByteArray);
            _product = JsonConvert.DeserializeObject<ProductModel>(productExtra);
            _productDownloadMessage = JsonConvert.DeserializeObject<ProductFileService.DownloadProductBackgroundMessage>(productDownloadServiceExtra);
            
            _productFileService = Mvx.IoCProvider.Resolve<IProductFileService>();

            LogIssue($"Starting download for product: {_product.Id}: {_product.Title}");
            await DownloadProductUsingCustomService();
        }

        /// <summary>
        /// A new WebClient per download is kept in a field so StopDownload and the cancel path can
        /// reach it; handlers are attached before the transfer starts so no callback is missed.
        /// </summary>
        private async Task TriggerFileDownload()
        {
            _client = new WebClient();
            _client.DownloadProgressChanged += ClientOnDownloadProgressChanged;
            _client.DownloadFileCompleted += ClientOnDownloadFileCompleted;
            await _client.DownloadFileTaskAsync(_productDownloadMessage.DownloadUrl, _productDownloadMessage.FilePath);
        }

        /// <summary>
        /// Opening with FileShare.None throws IOException while another handle holds the file,
        /// which is read as locked. Because of OpenOrCreate, a missing file is created empty by
        /// this check.
        /// </summary>
        protected virtual bool IsFileLocked(string path)
        {
            try
            {
                using (var stream = new FileInfo(path).Open(FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None))
                {
                    stream.Close();
                }
            }
            catch (IOException)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Success needs both no cancellation and no error; anything else goes to the error path
        /// with whatever Error holds.
        /// </summary>
        private void ClientOnDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (!e.Cancelled && e.Error is null)
            {
                SendDownloadCompleted();
                return;
            }

            ReportDownloadError(e.Error);
            StopDownload();
            CloseStreamAndDeleteFile();
        }

        private void ClientOnDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            ReportProgress(e.BytesReceived, e.TotalBytesToReceive);
        }

        private async Task DownloadProductUsingCustomService()
        {
            try
            {
                // A locked target ends the attempt without a notification, event or error report.
                if (IsFileLocked(_productDownloadMessage.FilePath))
                {
                    return;
                }

                CreateNotification(_initialProgress);
                _productFileService.Raise(_product.Id, _productFileService, new DownloadProgressEventArgs
                    {ProductId = _product.Id, Percent = _initialProgress});

                // Runs inside the try, so a failure thrown by the download task is reported here,
                // the service is stopped and the file deleted.
                await TriggerFileDownload();
            }
            catch (Exception e)
            {
                ReportDownloadError(e);
                StopDownload();
                CloseStreamAndDeleteFile();
            }
        }

        private void CloseStreamAndDeleteFile()
        {
            if (File.Exists(_productDownloadMessage.FilePath))
            {
                File.Delete(_productDownloadMessage.FilePath);
            }
        }

        /// <summary>
        /// Disposes the client, waits three seconds before removing the notification whose id is
        /// the product id, then stops the service. Being async void, its callers continue as soon
        /// as the delay begins.
        /// </summary>
        private async void StopDownload()
        {
            _client.Dispose();

            await Task.Delay(TimeSpan.FromSeconds(3));
            NotificationManager.Cancel(_product.Id);

            StopSelf();
        }

        /// <summary>
        /// Listeners get a null percent first to clear the shown progress, then the error event
        /// with the exception, and then the product leaves the downloading list.
        /// </summary>
        private void ReportDownloadError(Exception e = null)
        {
            _productFileService.Raise(_product.Id, _productFileService,
                new DownloadProgressEventArgs {ProductId = _product.Id, Percent = null});

            _productFileService.Raise(_product.Id, _productFileService,
                new DownloadErrorEventArgs {Exception = e, ProductId = _product.Id});

            _productFileService.RemoveFromDownloadingList(_product.Id);
        }

        private void ReportProgress(long bytesReceived, long totalBytes)
        {
            // Decimal math keeps the ratio exact before scaling: 2,560,000 of 5,120,000 bytes
            // gives 50. A zero total makes the decimal division throw.
            decimal percentage = (decimal) bytesReceived / (decimal) totalBytes * 100;
            ReportProgress((float) percentage);
        }

        private void ReportProgress(float percentage)
        {
            // The notification is rebuilt on every callback, while the events below are throttled.
            CreateNotification(percentage);

            float progress = percentage / 100;

            LogIssue($"Download progress {percentage}% = {progress} for product: {_product.Id}: {_product.Title}");

            // The stored value is a fraction from 0 to 1, e.g. 37.5% becomes 0.375, and it is
            // updated on every callback.
            _productFileService.UpdateDownloadPercentageInfo(_product.Id, progress);

            // Raises an event only after a gain of at least one point or past 99%: with the last
            // raise at 12.0, 12.6 is skipped, while 13.1 raises and becomes the new mark.
            if (percentage - _lastPercentage >= 1f || percentage > 99f)
            {
                _lastPercentage = percentage;
                _productFileService.Raise(_product.Id, _productFileService, new DownloadProgressEventArgs
                    {ProductId = _product.Id, Percent = progress});
            }
        }

        /// <summary>
        /// A transfer reported as successful still fails if the file is missing. Otherwise the file
        /// is renamed without its last extension, and the product leaves the downloading list
        /// before the completed event; in both cases the service then stops.
        /// </summary>
        private async void SendDownloadCompleted()
        {
            if (!File.Exists(_productDownloadMessage.FilePath))
            {
                string errorMessageToReport = "#### File not found after successful download !!! An error occured while downloading.";

                ErrorReportingUtility.Report(errorMessageToReport, LogLevel.Error);

                ReportDownloadError(new Exception(errorMessageToReport));
            }
            else
            {
                // ChangeExtension with null drops only the last extension, e.g. x.y.z becomes x.y;
                // File.Move throws if that name already exists.
                var productPath = Path.ChangeExtension(_productDownloadMessage.FilePath, null);
                File.Move(_productDownloadMessage.FilePath, productPath);

                // IF the download goes too fast the user will not get the downloading notification at all
                await Task.Delay(TimeSpan.FromSeconds(2));

                _productFileService.RemoveFromDownloadingList(_product.Id);
                _productFileService.Raise(_product.Id, _productFileService,
                    new DownloadCompletedEventArgs {ProductId = _product.Id});
            }

            StopDownload();
        }

        private Stream CreateFile(string path)
        {
            try
            {
                return File.Create(path);
            }
            catch (IOException)
            {
                return null;
            }
        }

        /// <summary>
        /// Builds and posts the progress notification; any failure is reported and null is
        /// returned, so a broken notification does not end the download.
        /// </summary>
        private Notification CreateNotification(float percentage)
        {
            try
            {
                Intent notificationIntent = new Intent(this, typeof(MainActivity));
                notificationIntent.SetFlags(ActivityFlags.SingleTop);
                var random = new Random();

                var pendingIntentId = random.Next(100000);
                // Using the product id as the notification id makes each update replace the same
                // notification and lets StopDownload cancel it.
                var notificationId = _product.Id;

                PendingIntent pendingIntent =
                    PendingIntent.GetActivity(this, 0, notificationIntent, PendingIntentFlags.OneShot | PendingIntentFlags.UpdateCurrent);

                Intent cancelDownloadUIIntent =
                    new Intent(this, typeof(ProductFileDownloadService));

                cancelDownloadUIIntent.SetAction(CancelDownloadAction);
                cancelDownloadUIIntent.PutExtra(ProductIdExtraKey, _product.Id);

                PendingIntent.GetService(this, 0, cancelDownloadUIIntent, PendingIntentFlags.UpdateCurrent);

                // Ongoing keeps the user from swiping it away, and tapping it reopens MainActivity
                // as single top. The text rounds to two places, e.g. 42.857 shows as 42.86.
                var notification = new Notification.Builder(this, "PelririaDownloadChannel#789")
                    .SetContentTitle(Resources.GetString(Resource.String.app_name))
                    .SetContentText($"{Math.Round(percentage, 2)}% {_product.Title}")
                    .SetSmallIcon(Resource.Drawable.ic_stat_pelriria)
                    .SetContentIntent(pendingIntent)
                    .SetOngoing(true)
                    .Build();

                NotificationManager.Notify(_product.Id, notification);

                return notification;
            }
            catch (Exception e)
            {
                ErrorReportingUtility.Report("#### Error while updating download notification. ExceptionMessage: " + e.Message + ", StackTrace: " + e.StackTrace,
                                                "CreateNotification", "ProductFileDownloadService", 
                                                LogLevel.Error);

                return null;
            }
        }

        private static object linksLock = new object();
    }
}
