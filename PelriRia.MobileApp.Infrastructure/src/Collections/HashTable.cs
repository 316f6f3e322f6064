/*
 * Wraps a Dictionary so that each Put, Get and Remove runs under one shared lock. Put overwrites
 * the value of an existing key. Get returns the type's default value for a missing key instead of
 * throwing.
 */
namespace PelriRia.MobileApp.Infrastructure.Collections
{
    using System.Collections.Generic;

    public class HashTable<TKey, TValue>
    {
        public void Put(TKey key, TValue value)
        {
            lock (lockObj)
            {
                if (hashset.ContainsKey(key))
                    hashset[key] = value;
                else hashset.Add(key, value);
            }
        }

        public TValue Get(TKey key)
        {
            TValue temp;
            temp = default(TValue);
            lock (lockObj)
            {
                if (hashset.ContainsKey(key))
                    temp = hashset[key];
            }
            return temp;
        }

        public void Remove(TKey key)
        {
            lock (lockObj)
            {
                // Removing a key that is not present does nothing.
                hashset.Remove(key);
            }
        }

        private object lockObj = new object();
        private Dictionary<TKey, TValue> hashset = new Dictionary<TKey, TValue>();
    }
}
