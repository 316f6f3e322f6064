/*
 * Wraps a dictionary behind a single lock object, so GetOrCreate and the explicit ICache members
 * each run while holding it. GetOrCreate builds a missing value only once per key. Set overwrites
 * an existing value.
 */
using System;
using System.Collections.Generic;

namespace EpubDotNet.Core.Services
{
    [Serializable]
    public class InMemoryCache<k, t> : ICache<k, t>
    {
        internal object locker = new object();
        internal Dictionary<k, t> cache = new Dictionary<k, t>();

        public t GetOrCreate(k key, Func<t> f)
        {
            lock (locker)
            {
                var c = cache;
                if (c.ContainsKey(key))
                {
                    return c[key];
                }
                else
                {
                    // The factory runs inside the lock. A slow factory such as an epub parse
                    // blocks every other caller, and a second request for the same key waits and
                    // then reuses the stored result. If f throws, nothing is added.
                    var r = f();
                    c.Add(key, r);
                    return r;
                }
            }
        }

        bool ICache<k, t>.Contains(k key)
        {
            lock (locker)
            {
                return cache.ContainsKey(key);
            }
        }

        t ICache<k, t>.Get(k key)
        {
            lock (locker)
            {
                // Throws KeyNotFoundException when the key is absent.
                return cache[key];
            }
        }

        void ICache<k, t>.Set(k key, t item)
        {
            lock (locker)
            {
                var c = cache;
                if (c.ContainsKey(key))
                {
                    c[key] = item;
                }
                else
                {
                    c.Add(key, item);
                }
            }
        }
    }
}
