/*
 * Wraps an OPF manifest. TocPath returns the href of the item whose id is "ncx", or null when
 * there is no such item.
 */
using System;
using System.Linq;
using EpubSharp.Format;

namespace EpubDotNet.Core.Model
{
    [Serializable]
    public sealed class EpubManifest
    {
        public OpfManifest Xml { get; }

        public EpubManifest(OpfManifest xml)
        {
            Xml = xml;
        }

        public string TocPath()
        {
            return Xml.Items.FirstOrDefault(x => x.Id == "ncx")?.Href;
        }
    }
}
