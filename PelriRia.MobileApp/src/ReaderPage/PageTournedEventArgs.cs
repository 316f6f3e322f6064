/*
 * Event data carrying one page position in the book as a double, set once in the constructor and
 * exposed read-only.
 */
using System;

namespace PelriRia.MobileApp.ReaderPage
{
    public class PageTournedEventArgs : EventArgs
    {
        private readonly double pagePositionInBook;
        public PageTournedEventArgs(double pagePositionInBook)
        {
            this.pagePositionInBook = pagePositionInBook;
        }

        public double PagePositionInBook
        {
            get { return pagePositionInBook; }
        }
    }
}
