// Stand-in for Xamarin.Essentials.SecureStorage: the values are kept in a file in the app's data folder, in shared_prefs
// beside the files folder as on Android (the app deletes the loose files of its files folder at each start).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class SecureStorage
    {
        const string FileName = "securestorage.json";
        static readonly object gate = new object();

        public static Task<string> GetAsync(string key)
        {
            if (key == null)
                throw new ArgumentNullException(nameof(key));
            lock (gate)
                return Task.FromResult(Read().TryGetValue(key, out var value) ? value : null);
        }

        public static Task SetAsync(string key, string value)
        {
            if (key == null)
                throw new ArgumentNullException(nameof(key));
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            lock (gate)
            {
                var values = Read();
                values[key] = value;
                Write(values);
            }
            return Task.CompletedTask;
        }

        public static bool Remove(string key)
        {
            lock (gate)
            {
                var values = Read();
                if (!values.Remove(key))
                    return false;
                Write(values);
                return true;
            }
        }

        static string Folder => Path.Combine(Path.GetDirectoryName(Path.GetFullPath(FileSystem.AppDataDirectory)), "shared_prefs");

        static string FilePath => Path.Combine(Folder, FileName);

        static Dictionary<string, string> Read()
        {
            if (!File.Exists(FilePath))
                return new Dictionary<string, string>();
            return JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath));
        }

        /// <summary>
        /// Writes the values as plain JSON text. Xamarin.Essentials on Android instead encrypts
        /// them with a key from the Android KeyStore before storing them in shared preferences.
        /// </summary>
        static void Write(Dictionary<string, string> values)
        {
            Directory.CreateDirectory(Folder);
            var temp = FilePath + ".tmp";
            File.WriteAllText(temp, JsonSerializer.Serialize(values));
            File.Move(temp, FilePath, true);
        }
    }
}
