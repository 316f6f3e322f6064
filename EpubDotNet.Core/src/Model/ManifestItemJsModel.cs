/*
 * JSON model of one manifest item, with id, href, media type and comma-joined properties, built
 * from an OPF manifest by ParseList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EpubDotNet.Core.Helpers;
using EpubSharp.Format;
using Newtonsoft.Json;

namespace EpubDotNet.Core.Model
{
    [Serializable]
    public sealed class ManifestItemJsModel
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("href")]
        public string Href { get; set; }

        [JsonProperty("media_type")]
        public string MediaType { get; set; }

        [JsonProperty("properties")]
        public string Properties { get; set; }

        public ManifestItemJsModel(string id, string href, string mediaType, string properties)
        {
            Id = id;
            Href = href;
            MediaType = mediaType;
            Properties = properties;
        }

        public ManifestItemJsModel()
        {
        }

        /// <summary>
        /// Maps each manifest item lazily and in manifest order, prefixing Href with rootPath
        /// through op_DivideGreaterGreater. For example, rootPath "books/b1" and href
        /// "Text/ch1.xhtml" give "books/b1/Text/ch1.xhtml". Properties ["nav","scripted"] become
        /// "nav,scripted". The query runs again on every enumeration.
        /// </summary>
        public static IEnumerable<ManifestItemJsModel> ParseList(OpfManifest opfManifest, string rootPath)
        {
            return opfManifest.Items.Select(x => new ManifestItemJsModel
            {
                Id = x.Id,
                Href = Helpers.Helpers.op_DivideGreaterGreater(rootPath, x.Href),
                MediaType = x.MediaType,
                Properties = string.Join(",", x.Properties)
            });
        }
    }
}
