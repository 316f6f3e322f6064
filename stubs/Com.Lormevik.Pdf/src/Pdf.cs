// Stand-in for the Lormevik PDF renderer's Com.Lormevik.Pdf (Android binding): a PDF document, read with PdfPig for its page count.
using UglyToad.PdfPig;

namespace Com.Lormevik.Pdf
{
    public class Document : Java.Lang.Object
    {
        /// <summary>0 until a document is open.</summary>
        public int PageCount { get; private set; }

        /// <summary>Opens the PDF file with its password (null or empty: none); 0 when open, -1 when it cannot be read.</summary>
        public int Open(string path, string password)
        {
            try
            {
                var options = string.IsNullOrEmpty(password) ? new ParsingOptions() : new ParsingOptions { Password = password };
                using (var pdf = PdfDocument.Open(path, options))
                    PageCount = pdf.NumberOfPages;
                return 0;
            }
            catch (System.Exception)
            {
                PageCount = 0;
                return -1;
            }
        }
    }

    public class Page : Java.Lang.Object
    {
        public class Annotation : Java.Lang.Object
        {
        }
    }
}
