using System;
using System.Linq;
using EpubSharp;

namespace EpubDotNet.Core.Services
{
    /// <summary>
    /// The reading position after a page turn: page PageIndex of SpinePageCount pages in spine
    /// item SpineIndex, with the book's word counts per spine item (entry i is spine item i).
    /// </summary>
    [Serializable]
    public class ReadingState
    {
        public int SpineCount { get; }

        public int SpinePageCount { get; }

        public int PageIndex { get; }

        public int SpineIndex { get; }

        public WordCountItem WordCount { get; }

        public bool PrePaginated { get; }

        public string IdRef { get; }

        public string ContentCFI { get; }

        public ReadingState(int spineCount, int spinePageCount, int pageIndex, int spineIndex, WordCountItem wordCount, bool prePaginated, string idRef, string contentCFI)
        {
            SpineCount = spineCount;
            SpinePageCount = spinePageCount;
            PageIndex = pageIndex;
            SpineIndex = spineIndex;
            WordCount = wordCount;
            PrePaginated = prePaginated;
            IdRef = idRef;
            ContentCFI = contentCFI;
        }

        public static ReadingState New(int spineCount, int spinePageCount, int pageIndex, int spineIndex, WordCountItem wordCount, bool prePaginated, string idRef, string contentCFI)
        {
            return new ReadingState(spineCount, spinePageCount, pageIndex, spineIndex, wordCount, prePaginated, idRef, contentCFI);
        }

        /// <summary>
        /// Start of the page in thousandths of the book: the words of the spine items before
        /// this one, plus PageIndex/SpinePageCount of this item's words, over all words. E.g.
        /// counts 100 and 300, page 1 of 3 in item 1: (100 + 100) / 400 gives 500.
        /// </summary>
        public int Progress()
        {
            return (int)(BookShareAt(PageIndex) * 1000);
        }

        /// <summary>
        /// Progress in percent.
        /// </summary>
        public double Percent()
        {
            return Progress() / 10.0;
        }

        /// <summary>
        /// The part of the book that one page of this spine item holds, in percent.
        /// </summary>
        public double PageSize()
        {
            return (BookShareAt(PageIndex + 1) - BookShareAt(PageIndex)) * 100;
        }

        /// <summary>
        /// Share of the book before page `page` of this spine item. Fixed-layout books (and books
        /// without words) count by spine items, since their pages carry few or no words.
        /// </summary>
        private double BookShareAt(int page)
        {
            var total = WordCount.Sum(x => x.Count);
            if (PrePaginated || total == 0)
            {
                return (SpineIndex + (double)page / SpinePageCount) / SpineCount;
            }

            var before = WordCount.Take(SpineIndex).Sum(x => x.Count);
            var current = WordCount.Skip(SpineIndex).FirstOrDefault()?.Count ?? 0;
            return (before + (double)current * page / SpinePageCount) / total;
        }
    }
}
