/*
 * Event data naming the product whose download was canceled; the id may be null.
 */
using System;

namespace PelriRia.MobileApp.Business.Products
{
    public class DownloadCanceledEventArgs : EventArgs
    {
        public int? ProductId { get; set; }
    }
}
