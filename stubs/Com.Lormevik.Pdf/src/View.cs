// Stand-in for the Lormevik PDF renderer's Com.Lormevik.View (Android binding): the page view and the thumbnail strip, which report pages and taps but draw nothing.
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Com.Lormevik.Pdf;

namespace Com.Lormevik.View
{
    /// <summary>Events of the page view.</summary>
    public interface ILayoutViewPDFLayoutListener : IJavaObject
    {
        void OnPDFBlankTapped();

        void OnPDFPageChanged(int p0);
    }

    public interface ILayoutViewVPage : IJavaObject
    {
    }

    /// <summary>Shows one page of a document at a time; a tap on it is a tap on blank page space.</summary>
    public class PDFLayoutView : global::Android.Views.View
    {
        Document document;
        ILayoutViewPDFLayoutListener listener;

        public PDFLayoutView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Click += (sender, e) => listener?.OnPDFBlankTapped();
        }

        /// <summary>The page shown, from 0.</summary>
        public int CurrentPage { get; private set; }

        /// <summary>The layout mode (single page, continuous...); the pages turn the same in every mode here.</summary>
        public void PDFSetView(int viewMode)
        {
        }

        public void PDFOpen(Document document, ILayoutViewPDFLayoutListener listener)
        {
            this.document = document;
            this.listener = listener;
            CurrentPage = 0;
        }

        /// <summary>Turns to the page (kept within the document); the listener hears of it once the page is shown, after the caller's current work.</summary>
        public void PDFGotoPage(int pageno)
        {
            if (document == null)
                return;
            CurrentPage = System.Math.Max(0, System.Math.Min(pageno, document.PageCount - 1));
            var page = CurrentPage;
            new Handler().Post(() => listener?.OnPDFPageChanged(page));
        }
    }

    public class PDFViewThumb : Java.Lang.Object
    {
        /// <summary>Taps on thumbnails, which this strip does not draw.</summary>
        public interface IPDFThumbListener : IJavaObject
        {
        }
    }

    /// <summary>The strip of page thumbnails; it follows the page the reader shows.</summary>
    public class PDFThumbView : global::Android.Views.View
    {
        public PDFThumbView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public int CurrentPage { get; private set; }

        public void ThumbOpen(Document document, PDFViewThumb.IPDFThumbListener listener, bool vertical)
        {
            CurrentPage = 0;
        }

        public void ThumbGotoPage(int pageno)
        {
            CurrentPage = pageno;
        }
    }
}
