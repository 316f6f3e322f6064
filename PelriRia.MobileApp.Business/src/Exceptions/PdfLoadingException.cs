/*
 * Exception that always carries the same message about failing to open a PDF.
 */
using System;

namespace PelriRia.MobileApp.Business.Exceptions
{ 
    public class PdfLoadingException : Exception
    {
        public PdfLoadingException()
            : base("Problem when openning pdf")
        {
        }
    }
}
