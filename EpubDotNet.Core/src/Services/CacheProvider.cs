/*
 * Holds the process-wide cache of parsed epub books, keyed by file path and password. A book is
 * parsed once per key and then shared by WordCountService and ReaderViewBase.
 */
using EpubSharp;
using System;
using System.Runtime.CompilerServices;

namespace EpubDotNet.Core.Services
{
    public static class CacheProvider
    {
        public static InMemoryCache<EpubParserCacheKey, EpubBook> EpubParserCache { get; } = new InMemoryCache<EpubParserCacheKey, EpubBook>();
    }

    [Serializable]
    public sealed class EpubParserCacheKey
    {
        public string FilePath { get; }
        public string Password { get; }

        public EpubParserCacheKey(string filePath, string password)
        {
            FilePath = filePath;
            Password = password;
        }

        /// <summary>
        /// Adds the hashes of the non-null parts. A null FilePath gives 0 whatever the password is.
        /// Keys that are equal under Equals always produce the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            if (FilePath == null)
                return 0;
            if (Password == null)
                return FilePath.GetHashCode();

            // The addition can overflow; in the default unchecked context it wraps instead of
            // throwing.
            return FilePath.GetHashCode() + Password.GetHashCode();
        }

        public override bool Equals(Object obj)
        {
            if (obj is EpubParserCacheKey key)
            {
                // Each field matches when both sides are null or when the strings are ordinally
                // equal.
                return (key.FilePath == null && FilePath == null || (key.FilePath != null && key.FilePath.Equals(FilePath)))
                    && (key.Password == null && Password == null || (key.Password != null && key.Password.Equals(Password)));
            }

            return false;
        }
    }
}
