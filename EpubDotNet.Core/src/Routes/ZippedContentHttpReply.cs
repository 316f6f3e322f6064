/*
 * Serves one entry of a zip archive stored on disk. The archive's bytes come from Server's file
 * cache and are parsed from memory on each request. Paths that Server.IsImg accepts are sent as
 * bytes through ImgHttpReply; all other paths are sent as text through TextHttpReply. A missing
 * entry, or one that reads back null or empty, produces a 404.
 */
using EpubDotNet.Core.Helpers;
using EpubDotNet.Core.Routes.Server;
using Ionic.Zip;
using System.IO;
using TinyRestStandard.Http;
using static TinyRestStandard.TinyRestStandard.TinyRestStandard;
using TinyRestStandard.TinyRestStandard;

namespace EpubDotNet.Core.Routes
{
    //
    // HTTP reply for a file within a zip
    public class ZippedContentHttpReply : ITinyHttpReply
    {
        private string filePath;
        private string requestPath;
        private string password;
        /// <summary>
        /// Seconds for Cache-Control max-age. Zero or less sends no Cache-Control header.
        /// </summary>
        private int cacheTimeout;

        public ZippedContentHttpReply(string filePath, string requestPath, string password, int cacheTimeout)
        {
            this.filePath = filePath;
            this.requestPath = requestPath;
            this.password = password;
            this.cacheTimeout = cacheTimeout;
        }
        public void Send(ITinyHttpRequest request, ITinyHttpResponse response)
        {
            // When getMimeType returns null for the request path, no Content-Type is set.
            var f = Helpers.Helpers.getMimeType(this.requestPath);
            if (f != null)
            {
                response.ContentType = f;
            }

            if (cacheTimeout > 0)
            {
                response.AddHeader("Cache-Control", $"max-age={cacheTimeout}");
            }

            response.AddHeader("Access-Control-Allow-Origin", "*");

            // File.ReadAllBytes is the factory that GetOrCreate gets for filePath. The ZipFile is
            // disposed only after the chosen reply has been sent.
            using (ZipFile zipFile = ZipFile.Read(new MemoryStream(Server.FileStreamCacheServer.fileStream.GetOrCreate(filePath, () => File.ReadAllBytes(filePath)))))
            {
                ITinyHttpReply reply = null;
                if (Server.Server.IsImg(this.requestPath))
                {
                    var aa = ZipHelpers.getZipFileAsByte(zipFile, this.requestPath, this.password);
                    if (aa != null && aa.Length > 0)
                    {
                        reply = new ImgHttpReply(aa);
                    }
                }
                else
                {
                    var yy = ZipHelpers.getZipFileAsText(zipFile, this.requestPath, password);
                    if (!string.IsNullOrEmpty(yy))
                    {
                        reply = new TextHttpReply(yy, (ILogger)null);
                    }
                }
                if (reply != null)
                {
                    // The inner reply writes and closes the response itself, so returning here
                    // skips the 404 path.
                    reply.Send(request, response);
                    return;
                }

                // The Cache-Control and CORS headers added above are still sent with the 404.
                response.StatusCode = 404;
                close(response, (ILogger)null);
            }
        }
    }
}
