/*
 * Downloads an image over HTTP into memory using a native message handler, and offers a
 * fire-and-forget variant that hands the buffered stream to a callback. Errors are reported rather
 * than thrown, so DownloadImage always returns a stream.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using ModernHttpClient;
using PelriRia.MobileApp.Business.Reporting;
using PelriRia.MobileApp.Services;

namespace PelriRia.MobileApp.AndroidBase.Services
{
    public class AndroidImageDownloadService : IImageDownloadService
    {
        public async Task<Stream> DownloadImage(string url)
        {
            // Created before the try so a stream is returned even when the request fails; it is
            // then empty or holds whatever was copied before the error.
            MemoryStream memoryStream = new MemoryStream();
            try
            {
                using (var client = new HttpClient(new NativeMessageHandler()))
                {
                    // Requests running longer than 15 seconds fail and are handled by the catch
                    // below.
                    client.Timeout = TimeSpan.FromSeconds(15);
                    var streamRecieve = await client.GetStreamAsync(url).ConfigureAwait(false);
                    await streamRecieve.CopyToAsync(memoryStream);
                    await streamRecieve.FlushAsync();
                    await memoryStream.FlushAsync();
                    // Rewinds so the caller reads from the first byte.
                    memoryStream.Position = 0;
                }
            }
            catch (Exception e)
            {
                ErrorReportingUtility.Report(e);
            }
            return memoryStream;
        }

        public void StartDownload(string url, Action<Stream> callback)
        {
            Task.Run(async () =>
            {
                // The stream is disposed as soon as the callback returns, so the callback must
                // finish reading it synchronously.
                using (var stream = await DownloadImage(url))
                {
                    callback.Invoke(stream);
                }
            });
        }
    }
}
