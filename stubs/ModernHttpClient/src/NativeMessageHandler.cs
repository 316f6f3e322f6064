// Replacement of ModernHttpClient's NativeMessageHandler: a plain HttpClientHandler.
using System.Net.Http;

namespace ModernHttpClient
{
    public class NativeMessageHandler : HttpClientHandler
    {
    }
}
