/*
 * Pairs an OPF spine with a table of contents and yields navigation entries. It prefers the table
 * of contents and falls back to one entry per spine item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EpubSharp.Format;

namespace EpubDotNet.Core.Model
{
    [Serializable]
    public sealed class Spine
    {
        public OpfSpine OpfSpine { get; }

        public TableOfContent Toc { get; }

        public Spine(OpfSpine xml, TableOfContent toc)
        {
            OpfSpine = xml;
            Toc = toc;
        }

        /// <summary>
        /// For each itemref, in spine order, yields a SpineItem for every manifest item with the
        /// same id. The href serves as both name and content path, and the child list is empty. An
        /// itemref with no manifest match yields nothing.
        /// </summary>
        public IEnumerable<SpineItem> Spines(OpfManifest opfManifest)
        {
            foreach (var spineItemRef in OpfSpine.ItemRefs)
            {
                foreach (OpfManifestItem manifests in opfManifest.Items)
                {
                    if (spineItemRef.IdRef == manifests.Id)
                        yield return SpineItem.New(manifests.Href, manifests.Href, spineItemRef.IdRef,
                            new List<SpineItem>());
                }
            }
        }

        /// <summary>
        /// Returns the table-of-contents entries when there is at least one; otherwise returns the
        /// spine-derived list, where each file is named by its href.
        /// </summary>
        public IEnumerable<SpineItem> NavigationItems(OpfManifest opfManifest)
        {
            var toc = Toc.NavigationItems();

            return toc.Any()
                ? toc
                : this.Spines(opfManifest);
        }
    }
}
