/*
 * Fetches an image from a URL either as an awaitable stream or by handing the stream to a
 * callback.
 */
using System.IO;
using System.Threading.Tasks;

namespace PelriRia.MobileApp.Services
{
    public interface IImageDownloadService
    {
        Task<Stream> DownloadImage(string url);
        void StartDownload(string url, System.Action<Stream> callback);
    }
}
