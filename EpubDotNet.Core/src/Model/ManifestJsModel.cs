/*
 * JSON wrapper that places manifest item models under the "items" key. The parameterless
 * constructor leaves Items null.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace EpubDotNet.Core.Model
{
    [Serializable]
    public sealed class ManifestJsModel
    {
        [JsonProperty("items")]
        public IEnumerable<ManifestItemJsModel> Items { get; set; }

        public ManifestJsModel(IEnumerable<ManifestItemJsModel> items)
        {
            Items = items;
        }

        public ManifestJsModel()
        {
        }
    }
}
