/*
 * Event data naming the product whose download finished; the id may be null.
 */
using System;

namespace PelriRia.MobileApp.Business.Products
{
    public class DownloadCompletedEventArgs : EventArgs
    {
        public int? ProductId { get; set; }
    }
}
