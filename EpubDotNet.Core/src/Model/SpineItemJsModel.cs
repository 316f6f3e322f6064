/*
 * JSON model of one spine entry, built by ParseList from the spine's itemrefs joined with the
 * manifest. Each itemref is matched by id to its manifest item to get the href and media type. An
 * itemref with no manifest item still produces an entry, with an empty media type and an href
 * equal to rootPath alone.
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
    public sealed class SpineItemJsModel
    {
        [JsonProperty("idref")]
        public string IdRef { get; set; }

        [JsonProperty("properties")]
        public string Properties { get; set; }

        [JsonProperty("linear")]
        public string Linear { get; set; }

        [JsonProperty("manifest_id")]
        public string ManifestId { get; set; }

        [JsonProperty("media_overlay_id")]
        public string MediaOverlayId { get; set; }

        [JsonProperty("media_type")]
        public string MediaType { get; set; }

        [JsonProperty("rendition_viewport")]
        public string RenditionViewport { get; set; }

        [JsonProperty("href")]
        public string Href { get; set; }

        public SpineItemJsModel(string idRef, string properties, string linear, string manifestId,
            string mediaOverlayId, string mediaType, string renditionViewport, string href)
        {
            IdRef = idRef;
            Properties = properties;
            Linear = linear;
            ManifestId = manifestId;
            MediaOverlayId = mediaOverlayId;
            MediaType = mediaType;
            RenditionViewport = renditionViewport;
            Href = href;
        }

        public SpineItemJsModel()
        {
        }

        /// <summary>
        /// Yields one model per itemref, lazily and in spine order. ManifestId repeats IdRef, while
        /// Linear, MediaOverlayId and RenditionViewport are always empty. Itemref properties are
        /// joined with commas, so ["page-spread-left","x"] gives "page-spread-left,x".
        /// </summary>
        public static IEnumerable<SpineItemJsModel> ParseList(OpfSpine opfSpine, OpfManifest opfManifest, string rootPath)
        {
            foreach (var spineItemRef in opfSpine.ItemRefs)
            {
                // Scans the manifest once for every itemref, so the cost grows with spine length
                // times manifest size.
                var manifest = GetManifest(opfManifest, spineItemRef.IdRef);

                yield return new SpineItemJsModel
                {
                    IdRef = spineItemRef.IdRef,
                    Properties = string.Join(",", spineItemRef.Properties),
                    Linear = "",
                    ManifestId = spineItemRef.IdRef,
                    MediaOverlayId = "",
                    MediaType = manifest.Item2,
                    RenditionViewport = "",
                    Href = Helpers.Helpers.op_DivideGreaterGreater(rootPath, manifest.Item1)
                };
            }
        }

        /// <summary>
        /// Returns the (href, media type) pair of the first manifest item whose Id equals idRef, or
        /// a pair of empty strings when none does.
        /// </summary>
        private static Tuple<string, string> GetManifest(OpfManifest opfManifest, string idRef)
        {
            OpfManifestItem manifests = opfManifest.Items.FirstOrDefault(x => x.Id == idRef);

            return manifests != null
                ? new Tuple<string, string>(manifests.Href, manifests.MediaType)
                : new Tuple<string, string>(string.Empty, string.Empty);
        }
    }
}
