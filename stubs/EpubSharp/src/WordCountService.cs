// Replacement of EpubSharp's word counts: words per spine item, in spine order.
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

namespace EpubSharp
{
    public class SpineWordCount
    {
        public string IdRef { get; set; }

        public int Count { get; set; }
    }

    public class WordCountItem : List<SpineWordCount>
    {
    }

    public static class WordCountService
    {
        static readonly Regex Skipped = new Regex(@"<head[\s>].*?</head>|<script[\s>].*?</script>|<style[\s>].*?</style>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
        static readonly Regex Tag = new Regex(@"<[^>]*>");
        static readonly Regex Word = new Regex(@"[\p{L}\p{N}]+(?:['’\-][\p{L}\p{N}]+)*");

        /// <summary>
        /// One entry per spine item (an item that is not a text file counts 0), so entry i is
        /// spine item i.
        /// </summary>
        public static WordCountItem CountWords(EpubBook book, string epubPath, string password)
        {
            var html = book.Book.Content.Html;
            var manifest = book.Format.Opf.Manifest.Items;
            var result = new WordCountItem();
            foreach (var itemRef in book.Format.Opf.Spine.ItemRefs)
            {
                var href = manifest.FirstOrDefault(m => m.Id == itemRef.IdRef)?.Href;
                var count = href != null && html.TryGetLocalFileByKey(href, out var file) ? Count(file.Content) : 0;
                result.Add(new SpineWordCount { IdRef = itemRef.IdRef, Count = count });
            }

            return result;
        }

        static int Count(string xhtml)
        {
            var text = WebUtility.HtmlDecode(Tag.Replace(Skipped.Replace(xhtml ?? "", " "), " "));
            return Word.Matches(text).Count;
        }
    }
}
