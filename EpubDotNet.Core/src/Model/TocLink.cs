/*
 * Navigation link with an href-style id, a title, an anchor, child links and a depth. The id,
 * title and anchor can be reassigned after construction; the children and depth cannot.
 */
using System;
using System.Collections.Generic;

namespace EpubDotNet.Core.Model
{
    [Serializable]
    public sealed class TocLink
    {
        public string IdHref { get; set; }
        public string Title { get; set; }
        public string Anchor { get; set; }
        public IEnumerable<TocLink> Children { get; }
        public int Depth { get; }

        public TocLink(string idHref, string title, string anchor, IEnumerable<TocLink> children, int depth)
        {
            IdHref = idHref;
            Title = title;
            Anchor = anchor;
            Children = children;
            Depth = depth;
        }
    }
}
