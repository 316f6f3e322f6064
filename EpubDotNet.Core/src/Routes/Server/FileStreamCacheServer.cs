/*
 * One static, shared in-memory cache that maps string keys to byte arrays.
 */
using EpubDotNet.Core.Services;

namespace EpubDotNet.Core.Routes.Server
{
    public static class FileStreamCacheServer
    {
        public static InMemoryCache<string, byte[]> fileStream = new InMemoryCache<string, byte[]>();
    }
}
