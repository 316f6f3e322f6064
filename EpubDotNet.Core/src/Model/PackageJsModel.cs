/*
 * Builds the JSON package model from a parsed OPF document: metadata, spine and manifest models
 * whose hrefs are joined to rootPath, plus rendition settings. From first builds the metadata
 * model. It then derives layout, orientation and spread from that model and reads the viewport
 * straight from the meta list. The spine and manifest lists are lazy queries over the OPF
 * document, so they run when they are enumerated, for example during serialization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EpubSharp.Format;
using Newtonsoft.Json;

namespace EpubDotNet.Core.Model
{
    [Serializable]
    public sealed class PackageJsModel
    {
        [JsonProperty("meta")]
        public MetaJsModel Meta { get; set; }

        [JsonProperty("spine")]
        public SpineJsModel Spine { get; set; }

        [JsonProperty("manifest")]
        public ManifestJsModel Manifest { get; set; }

        [JsonProperty("rendition_flow")]
        public string RenditionFlow { get; set; }

        [JsonProperty("rendition_layout")]
        public string RenditionLayout { get; set; }

        [JsonProperty("rendition_orientation")]
        public string RenditionOrientation { get; set; }

        [JsonProperty("rendition_spread")]
        public string RenditionSpread { get; set; }

        [JsonProperty("rendition_viewport")]
        public string RenditionViewport { get; set; }

        public PackageJsModel(MetaJsModel meta, SpineJsModel spine, ManifestJsModel manifest, string renditionFlow,
            string renditionLayout, string renditionOrientation, string renditionSpread, string renditionViewport)
        {
            Meta = meta;
            Spine = spine;
            Manifest = manifest;
            RenditionFlow = renditionFlow;
            RenditionLayout = renditionLayout;
            RenditionOrientation = renditionOrientation;
            RenditionSpread = renditionSpread;
            RenditionViewport = renditionViewport;
        }

        public PackageJsModel()
        {
        }

        public static PackageJsModel From(OpfDocument opfDocument, string rootPath, bool forceFixedLayout)
        {
            //prepare properties
            var author = opfDocument.Metadata?.Creators?.FirstOrDefault()?.Text;
            // Creator, publisher and rights use null-conditional access, so a missing list yields
            // null for each of them.
            var publisher = opfDocument.Metadata?.Publishers?.FirstOrDefault();
            var rights = opfDocument.Metadata?.Rights?.FirstOrDefault();
            // Only the first date is tried. A missing or unparsable date falls back to
            // DateTime.MinValue, and the same value is reused as ModifiedDate.
            var publishedDate =
                DateTime.TryParse(opfDocument.Metadata.Dates.FirstOrDefault()?.Text, out var pd) 
                    ? pd 
                    : DateTime.MinValue;

            // Layout, spread, orientation and active class come from meta elements, looked up by
            // property name through MetaProp, and stay null when absent. EpubVersion is the OPF
            // version cast to int.
            var meta = new MetaJsModel
            {
                Author = author,
                Publisher = publisher,
                PublicationDate = publishedDate,
                Rights = rights,
                Layout = MetaProp(opfDocument.Metadata.Metas, "rendition:layout"),
                Spread = MetaProp(opfDocument.Metadata.Metas, "rendition:spread"),
                Orientation = MetaProp(opfDocument.Metadata.Metas, "rendition:orientation"),
                Ncx = opfDocument.Spine.Toc,
                Description = "",
                PageProgDir = "",
                EpubVersion = (int)opfDocument.EpubVersion,
                Title = opfDocument.Metadata.Titles.FirstOrDefault(),
                Language = opfDocument.Metadata.Languages.FirstOrDefault(),
                ModifiedDate = publishedDate,
                ActiveClass = MetaProp(opfDocument.Metadata.Metas, "media:active-class")
            };

            // forceFixedLayout overrides only RenditionLayout. Meta.Layout keeps the OPF value, so
            // a book without a layout meta but with the flag set gets "pre-paginated" here while
            // Meta.Layout stays null.
            var layout = forceFixedLayout ? "pre-paginated" : meta.Layout;

            // RenditionFlow is always empty. Orientation and spread repeat the meta values, and
            // the viewport comes from the "viewport" meta property.
            return new PackageJsModel
            {
                Meta = meta,
                Spine = new SpineJsModel(SpineItemJsModel.ParseList(opfDocument.Spine, opfDocument.Manifest, rootPath)),
                Manifest =
                    new ManifestJsModel(
                        ManifestItemJsModel.ParseList(opfDocument.Manifest, rootPath)),
                RenditionFlow = "",
                RenditionLayout = layout,
                RenditionOrientation = meta.Orientation,
                RenditionSpread = meta.Spread,
                RenditionViewport = MetaProp(opfDocument.Metadata.Metas, "viewport")
            };
        }

        /// <summary>
        /// Returns the text of the first meta whose Property equals key exactly, or null when none
        /// does.
        /// </summary>
        private static string MetaProp(ICollection<OpfMetadataMeta> metas, string key)
        {
            return metas.FirstOrDefault(x => x.Property == key)?.Text;
        }
    }
}
