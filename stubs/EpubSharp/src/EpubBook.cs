// Replacement of EpubSharp's EpubBook: a parsed book, built over VersOne.Epub's EpubBook.
using System.Collections.Generic;
using System.Linq;
using EpubSharp.Format;

namespace EpubSharp
{
    public class EpubFormat
    {
        public OpfDocument Opf { get; internal set; }
    }

    public class TableOfContents
    {
        internal List<OpfSpineItemRef> items;

        public IEnumerable<OpfSpineItemRef> NavigationItems() => items;
    }

    public class TocLink
    {
        /// <summary>
        /// Href of the target file, relative to the OPF like the manifest hrefs.
        /// </summary>
        public string IdHref { get; set; }

        public string Title { get; set; }

        public string Anchor { get; set; }

        public ICollection<TocLink> Children { get; set; }

        public int Depth { get; set; }
    }

    public class EpubBook
    {
        internal VersOne.Epub.EpubBook Book { get; set; }

        internal ICollection<TocLink> TocLinks { get; set; }

        public string Title { get; internal set; }

        public EpubFormat Format { get; internal set; }

        public TableOfContents TableOfContents { get; internal set; }

        public OpfSpine Spine() => Format.Opf.Spine;

        public IList<OpfSpineItemRef> AllSpines() => Format.Opf.Spine.ItemRefs;

        public ICollection<TocLink> GetTocLinks() => TocLinks;

        public bool IsPrePaginated() =>
            Format.Opf.Metadata.Metas.Any(m => m.Property == "rendition:layout" && m.Text?.Trim() == "pre-paginated");
    }
}
