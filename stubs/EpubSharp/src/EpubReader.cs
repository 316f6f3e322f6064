// Replacement of EpubSharp's EpubReader: reads books with VersOne.Epub, password-protected ones opened with DotNetZip first.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using EpubSharp.Format;
using VersOne.Epub.Options;
using VersOne.Epub.Schema;

namespace EpubSharp
{
    public static class EpubReader
    {
        /// <summary>
        /// The last argument (EpubDotNet.Core passes true, EpubDotNet.Core.Droid false) changes nothing here.
        /// </summary>
        public static EpubBook Read(string path, string password, bool flag)
        {
            using (var stream = File.OpenRead(path))
            {
                return Read(stream, password, flag);
            }
        }

        public static EpubBook Read(Stream stream, string password, bool flag)
        {
            if (!string.IsNullOrEmpty(password))
            {
                stream = Decrypt(stream, password);
            }

            var book = VersOne.Epub.EpubReader.ReadBook(stream, new EpubReaderOptions(EpubReaderOptionsPreset.RELAXED));
            var package = book.Schema.Package;
            var manifest = package.Manifest.Items.Select(m => new OpfManifestItem
            {
                Id = m.Id,
                Href = m.Href,
                MediaType = m.MediaType,
                Properties = (m.Properties ?? new List<EpubManifestProperty>()).Where(p => p != EpubManifestProperty.UNKNOWN).Select(Token).ToList()
            }).ToList();
            var opf = new OpfDocument
            {
                EpubVersion = package.EpubVersion == VersOne.Epub.Schema.EpubVersion.EPUB_2 ? Format.EpubVersion.Epub2 : Format.EpubVersion.Epub3,
                Metadata = new OpfMetadata
                {
                    Titles = package.Metadata.Titles.Select(x => x.Title).ToList(),
                    Creators = package.Metadata.Creators.Select(x => new OpfMetadataCreator { Text = x.Creator }).ToList(),
                    Publishers = package.Metadata.Publishers.Select(x => x.Publisher).ToList(),
                    Rights = package.Metadata.Rights.Select(x => x.Rights).ToList(),
                    Dates = package.Metadata.Dates.Select(x => new OpfMetadataDate { Text = x.Date }).ToList(),
                    Languages = package.Metadata.Languages.Select(x => x.Language).ToList(),
                    Metas = package.Metadata.MetaItems.Select(x => new OpfMetadataMeta { Property = x.Property ?? x.Name, Text = x.Content }).ToList()
                },
                Manifest = new OpfManifest { Items = manifest },
                Spine = new OpfSpine
                {
                    Toc = package.Spine.Toc,
                    ItemRefs = package.Spine.Items.Select(s => new OpfSpineItemRef
                    {
                        Id = s.Id,
                        IdRef = s.IdRef,
                        Properties = (s.Properties ?? new List<EpubSpineProperty>()).Where(p => p != EpubSpineProperty.UNKNOWN).Select(Token).ToList()
                    }).ToList()
                }
            };

            var contentDir = book.Schema.ContentDirectoryPath ?? "";
            string href(VersOne.Epub.EpubNavigationItemLink link) =>
                link == null ? null
                : contentDir != "" && link.ContentFilePath.StartsWith(contentDir + "/") ? link.ContentFilePath.Substring(contentDir.Length + 1)
                : contentDir == "" ? link.ContentFilePath : link.ContentFileUrl;

            List<OpfSpineItemRef> toc(List<VersOne.Epub.EpubNavigationItem> items) => items.Select(n => new OpfSpineItemRef
            {
                Title = n.Title,
                IdRef = n.Link == null ? null : href(n.Link) + (string.IsNullOrEmpty(n.Link.Anchor) ? "" : "#" + n.Link.Anchor),
                Id = manifest.FirstOrDefault(m => m.Href == href(n.Link))?.Id,
                Children = toc(n.NestedItems)
            }).ToList();

            List<TocLink> links(List<VersOne.Epub.EpubNavigationItem> items, int depth) => items.Select(n => new TocLink
            {
                IdHref = href(n.Link),
                Title = n.Title,
                Anchor = n.Link?.Anchor,
                Depth = depth,
                Children = links(n.NestedItems, depth + 1)
            }).ToList();

            var navigation = book.Navigation ?? new List<VersOne.Epub.EpubNavigationItem>();
            return new EpubBook
            {
                Book = book,
                Title = book.Title,
                Format = new EpubFormat { Opf = opf },
                TableOfContents = new TableOfContents { items = toc(navigation) },
                TocLinks = links(navigation, 0)
            };
        }

        /// <summary>
        /// EPUB tokens of the enum members: NAV gives "nav", PAGE_SPREAD_LEFT "page-spread-left",
        /// LAYOUT_PRE_PAGINATED "rendition:layout-pre-paginated".
        /// </summary>
        static string Token<T>(T property)
        {
            var token = property.ToString().ToLowerInvariant().Replace('_', '-');
            return property is EpubSpineProperty && token != "page-spread-left" && token != "page-spread-right" ? "rendition:" + token : token;
        }

        static Stream Decrypt(Stream stream, string password)
        {
            var output = new MemoryStream();
            using (var zip = Ionic.Zip.ZipFile.Read(stream))
            using (var archive = new ZipArchive(output, ZipArchiveMode.Create, true))
            {
                foreach (var entry in zip.Entries.Where(e => !e.IsDirectory))
                {
                    using (var target = archive.CreateEntry(entry.FileName).Open())
                    {
                        entry.ExtractWithPassword(target, password);
                    }
                }
            }

            output.Position = 0;
            return output;
        }
    }
}
