/*
 * Event data carrying a download's progress percentage and product id, both nullable.
 */
using System;

namespace PelriRia.MobileApp.Business.Products
{
    public class DownloadProgressEventArgs : EventArgs
    {
        public float? Percent { get; set; }
        public int? ProductId { get; set; }
    }
}
