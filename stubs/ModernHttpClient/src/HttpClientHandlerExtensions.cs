// Replacement of the legacy Microsoft.Net.Http extension SupportsTransferEncodingChunked (not served for net10.0).
namespace System.Net.Http
{
    public static class HttpClientHandlerExtensions
    {
        // The .NET handler always supports chunked transfer encoding.
        public static bool SupportsTransferEncodingChunked(this HttpClientHandler handler) => true;
    }
}
