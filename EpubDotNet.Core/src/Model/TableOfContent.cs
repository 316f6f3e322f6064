/*
 * Wraps an EpubSharp table of contents and converts its navigation entries into SpineItem nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EpubSharp;
using EpubSharp.Format;

namespace EpubDotNet.Core.Model
{
    [Serializable]
    public sealed class TableOfContent
    {
        public TableOfContents Toc { get; }

        public TableOfContent(TableOfContents toc)
        {
            Toc = toc;
        }

        public IEnumerable<SpineItem> NavigationItems()
        {
            return ToSpineItem(Toc.NavigationItems());
        }

        /// <summary>
        /// Converts entries recursively. An entry's children are added to the flat list before the
        /// entry itself and are also kept as its Items, so a chapter with sections s1 and s2 gives
        /// [s1, s2, chapter(s1, s2)]. IdRef becomes ContentPath and Title becomes Name. Entries
        /// without children get null Items.
        /// </summary>
        private IEnumerable<SpineItem> ToSpineItem(IEnumerable<OpfSpineItemRef> opfSpineItemRefs)
        {
            var list = new List<SpineItem>();
            foreach (var item in opfSpineItemRefs)
            {
                IEnumerable<SpineItem> tocLinks = null;

                if (item.Children != null && item.Children.Any())
                {
                    tocLinks = ToSpineItem(item.Children);

                    list.AddRange(tocLinks);
                }

                list.Add(SpineItem.New(item.Title, item.IdRef, item.Id, tocLinks));
            }

            return list;
        }
    }
}
