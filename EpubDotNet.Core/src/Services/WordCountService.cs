/*
 * Returns an epub's word counts from the injected cache when present. Otherwise it parses the book
 * through the shared parser cache, counts with EpubSharp's counter and stores any non-null result.
 */
using EpubSharp;
using System;
using System.Runtime.CompilerServices;

namespace EpubDotNet.Core.Services
{
    [Serializable]
    public class WordCountService : IWordCountService
    {
        internal ICache<string, WordCountItem> cache;

        public WordCountService(ICache<string, WordCountItem> cache)
        {
            this.cache = cache;
        }

        WordCountItem IWordCountService.GetWordCount(string epub, string password)
        {
            // The cache is keyed by path alone; the password matters only when parsing and
            // counting.
            if (cache.Contains(epub))
            {
                return cache.Get(epub);
            }

            var epubBook = CacheProvider.EpubParserCache.GetOrCreate(new EpubParserCacheKey(epub, password), () => EpubReader.Read(epub, password, true));
            var r = EpubSharp.WordCountService.CountWords(epubBook, epub, password);
            // A null count is not cached, so the next call counts again, although the parsed book
            // is reused from EpubParserCache.
            if (r == null)
            {
                return null;
            }

            cache.Set(epub, r);
            return r;
        }
    }
}
