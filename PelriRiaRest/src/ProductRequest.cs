/*
 * Product calls built on the base request helpers, plus a streamed file download. The download
 * does not go through the base send path. A refused status is recorded in Error, but a transport
 * exception propagates to the caller. The caller owns the target stream, which is flushed but not
 * disposed or rewound.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using PelriRia.Rest.Models.Products;

namespace PelriRia.Rest
{
    internal class ProductRequest : PelriRiaRequest, IProductRequest
    {
        /// <summary>
        /// 81920 bytes, the size of each block that is read and reported.
        /// </summary>
        private const int BufferSize = 81920;

        public ProductRequest(Func<DisposableClient> clientFactory, string token)
            : base(clientFactory, token)
        {
        }

        public Task<int> GetRightAsync(int id)
        {
            // Failure and a blank body both return 0, so Error is the only way to tell them apart.
            return GetAsync<int>($"api/v1/products/{id}/right");
        }

        public Task<IEnumerable<ProductRightModel>> GetRightAsync(int[] ids)
        {
            // The ids are posted as a JSON array body.
            return PostWithEnumerableResultAsync<ProductRightModel>("api/v1/products/rights", ids);
        }

        public Task<ProductGetModel> GetAsync(int id)
        {
            return GetAsync<ProductGetModel>($"api/v1/products/{id}");
        }

        public Task<ProductDownloadLinkModel> GetProductDownloadLinkForMobileAppAsync(int id)
        {
            return GetAsync<ProductDownloadLinkModel>($"api/v1/products/{id}/download-link");
        }

        public Task DownloadFileToStreamAsync(int id, string extension, Stream stream, IProgress<DownloadBytesProgress> progress)
        {
            // Escaping keeps the extension a single path segment. The "id.extension" name is only
            // used to label progress reports.
            return DownloadToStreamAsync($"api/v1/products/{id}/file/{Uri.EscapeDataString(extension)}", $"{id}.{extension}", stream, progress);
        }

        public Task DownloadExtractToStreamAsync(int id, string extension, Stream stream, IProgress<DownloadBytesProgress> progress)
        {
            return DownloadToStreamAsync($"api/v1/products/{id}/extract/{Uri.EscapeDataString(extension)}", $"{id}.{extension}", stream, progress);
        }

        public Task<string> PostEncryptedKey(int documentFormatId, string publicKey)
        {
            // The key is serialized as a JSON string literal, not sent as raw text.
            return PostWithResultAsync<string>($"api/v1/document-formats/{documentFormatId}/encrypted-key", publicKey);
        }

        /// <summary>
        /// Copies the response body into the stream, reporting progress after each block and once
        /// finished. A refused download writes nothing and is recorded in Error.
        /// </summary>
        private async Task DownloadToStreamAsync(string url, string fileName, Stream stream, IProgress<DownloadBytesProgress> progress)
        {
            using (var dclient = CreateClient())
            {
                var request = new HttpRequestMessage(HttpMethod.Get, GetUri(url));
                // ResponseHeadersRead returns as soon as the headers arrive, so the body is copied
                // in blocks instead of being buffered whole.
                using (var response = await dclient.Client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false))
                {
                    if (!response.IsSuccessStatusCode)
                    {
                        await AddErrorsAsync(response).ConfigureAwait(false);
                        return;
                    }

                    // The total is -1 when the server sends no Content-Length.
                    var total = response.Content.Headers.ContentLength ?? -1;
                    long received = 0;
                    var finished = false;
                    var buffer = new byte[BufferSize];
                    using (var body = await response.Content.ReadAsStreamAsync().ConfigureAwait(false))
                    {
                        int read;
                        while ((read = await body.ReadAsync(buffer, 0, buffer.Length).ConfigureAwait(false)) > 0)
                        {
                            await stream.WriteAsync(buffer, 0, read).ConfigureAwait(false);
                            received += read;
                            var report = new DownloadBytesProgress(fileName, received, total);
                            // Keeps the IsFinished of the latest report, which decides whether a
                            // closing report is needed.
                            finished = report.IsFinished;
                            progress?.Report(report);
                        }
                    }
                    await stream.FlushAsync().ConfigureAwait(false);
                    if (!finished)
                        progress?.Report(new DownloadBytesProgress(fileName, received, received));
                }
            }
        }
    }
}
