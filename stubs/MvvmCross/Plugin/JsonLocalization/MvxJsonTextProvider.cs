// Replacement of MvvmCross.Plugin.JsonLocalization's JSON dictionary text provider.
using System.Collections.Generic;
using System.Text.Json;
using MvvmCross.Localization;

namespace MvvmCross.Plugin.JsonLocalization
{
    internal sealed class MvxJsonTextProvider : IMvxTextProvider
    {
        private readonly Dictionary<string, string> texts = new Dictionary<string, string>();

        public void Load(string namespaceKey, string typeKey, string json)
        {
            foreach (var entry in JsonSerializer.Deserialize<Dictionary<string, string>>(json))
                texts[Key(namespaceKey, typeKey, entry.Key)] = entry.Value;
        }

        public string GetText(string namespaceKey, string typeKey, string name)
        {
            var key = Key(namespaceKey, typeKey, name);
            return texts.TryGetValue(key, out var text) ? text : throw new KeyNotFoundException("No text for " + key);
        }

        private static string Key(string namespaceKey, string typeKey, string name) => namespaceKey + "." + typeKey + "." + name;
    }
}
