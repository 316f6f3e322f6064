/*
 * Caches word counts per epub path in a dictionary, backed by one JSON file per book under folder.
 * Contains and Get check memory first and then the file named after the epub. Get loads that file
 * and keeps the result in memory. Set writes a key to memory and disk only the first time that key
 * is seen.
 */
using EpubSharp;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;

namespace EpubDotNet.Core.Services
{
    [Serializable]
    public class InFileWordCountCache : ICache<string, WordCountItem>
    {
        internal string folder;
        Dictionary<string, WordCountItem> _memoryCache = new Dictionary<string, WordCountItem>();

        public InFileWordCountCache(string folder)
        {
            this.folder = folder;
            // Failure to create the folder is only printed, so a later read or write in this class
            // can still fail.
            this.init();
        }

        internal void init()
        {
            try
            {
                if (!Directory.Exists(this.folder))
                {
                    Directory.CreateDirectory(this.folder);
                }
            }
            catch (Exception w)
            {
                Console.WriteLine(w.Message);
            }
        }

        /// <summary>
        /// Only the bare name is kept; for example, "/books/Alice.epub" gives "Alice.json". Epubs
        /// with the same name in different folders therefore share one file.
        /// </summary>
        internal string cacheFile(string epub)
        {
            var fn = Path.GetFileNameWithoutExtension(epub) + ".json";
            return fn;
        }

        bool ICache<string, WordCountItem>.Contains(string epub)
        {
            if (_memoryCache.ContainsKey(epub))
                return true;

            string text = cacheFile(epub);

            return File.Exists(Helpers.Helpers.op_DivideGreater(this.folder, text));
        }

        WordCountItem ICache<string, WordCountItem>.Get(string epub)
        {
            if (_memoryCache.ContainsKey(epub))
                return _memoryCache[epub];

            var text = cacheFile(epub);
            // Throws when the file is missing or not valid JSON, which is why WordCountService
            // calls Contains first.
            var item = JsonConvert.DeserializeObject<WordCountItem>(File.ReadAllText(Helpers.Helpers.op_DivideGreater(folder, text)));
            _memoryCache[epub] = item;
            return item;
        }

        void ICache<string, WordCountItem>.Set(string epub, WordCountItem item)
        {
            // A key already in memory is never rewritten, either in memory or on disk.
            if (_memoryCache.ContainsKey(epub))
                return;

            // The value is stored in memory before the write, so it stays cached for this instance
            // even if the disk write fails.
            _memoryCache[epub] = item;

            try
            {
                var fn = JsonConvert.SerializeObject(item);
                var text = cacheFile(epub);
                File.WriteAllText(Helpers.Helpers.op_DivideGreater(folder, text), fn);
            }
            catch (Exception error)
            {
                Console.WriteLine(error.Message);
            }
        }
    }
}
