/*
 * JSON wrapper that places spine item models under the "items" key. The parameterless constructor
 * leaves Items null.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace EpubDotNet.Core.Model
{
    [Serializable]
    public sealed class SpineJsModel
    {
        [JsonProperty("items")]
        public IEnumerable<SpineItemJsModel> Items { get; set; }

        public SpineJsModel(IEnumerable<SpineItemJsModel> items)
        {
            Items = items;
        }

        public SpineJsModel()
        {
        }
    }
}
