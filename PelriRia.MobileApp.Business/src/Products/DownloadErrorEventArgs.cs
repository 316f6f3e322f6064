/*
 * Event data pairing a failed download's exception with its product id; either may be null.
 */
using System;

namespace PelriRia.MobileApp.Business.Products
{
    public class DownloadErrorEventArgs : EventArgs
    {
        public Exception Exception { get; set; }
        public int? ProductId { get; set; }
    }
}
