// Replacement of EpubSharp's OPF model (EpubSharp.Format), filled from VersOne.Epub's package schema.
using System.Collections.Generic;

namespace EpubSharp.Format
{
    public enum EpubVersion
    {
        Epub2 = 2,
        Epub3 = 3
    }

    public class OpfDocument
    {
        public OpfMetadata Metadata { get; internal set; }

        public OpfSpine Spine { get; internal set; }

        public OpfManifest Manifest { get; internal set; }

        public EpubVersion EpubVersion { get; internal set; }
    }

    public class OpfMetadata
    {
        public ICollection<string> Titles { get; internal set; }

        public ICollection<OpfMetadataCreator> Creators { get; internal set; }

        public ICollection<string> Publishers { get; internal set; }

        public ICollection<string> Rights { get; internal set; }

        public ICollection<OpfMetadataDate> Dates { get; internal set; }

        public ICollection<string> Languages { get; internal set; }

        public ICollection<OpfMetadataMeta> Metas { get; internal set; }
    }

    public class OpfMetadataCreator
    {
        public string Text { get; internal set; }
    }

    public class OpfMetadataDate
    {
        public string Text { get; internal set; }
    }

    public class OpfMetadataMeta
    {
        /// <summary>
        /// The meta's property (EPUB 3), or its name (EPUB 2).
        /// </summary>
        public string Property { get; internal set; }

        public string Text { get; internal set; }
    }

    public class OpfManifest
    {
        public ICollection<OpfManifestItem> Items { get; internal set; }
    }

    public class OpfManifestItem
    {
        public string Id { get; internal set; }

        /// <summary>
        /// Relative to the OPF file.
        /// </summary>
        public string Href { get; internal set; }

        public string MediaType { get; internal set; }

        public IEnumerable<string> Properties { get; internal set; }
    }

    public class OpfSpine
    {
        public string Toc { get; internal set; }

        public List<OpfSpineItemRef> ItemRefs { get; internal set; }
    }

    /// <summary>
    /// A spine itemref; table-of-contents entries use the same shape (IdRef = the entry's href,
    /// Id = the manifest id of its file).
    /// </summary>
    public class OpfSpineItemRef
    {
        public string Id { get; set; }

        public string IdRef { get; internal set; }

        public IEnumerable<string> Properties { get; internal set; }

        public string Title { get; internal set; }

        public IEnumerable<OpfSpineItemRef> Children { get; internal set; }
    }
}
