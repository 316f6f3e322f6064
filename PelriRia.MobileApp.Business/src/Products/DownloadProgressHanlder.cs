/*
 * Wraps a delegate as an IProgress reporter for byte-level download progress. Each report calls
 * the delegate directly on the reporting thread.
 */
using System;
using PelriRia.Rest;

namespace PelriRia.MobileApp.Business.Products
{
    public class DownloadProgressHanlder : IProgress<DownloadBytesProgress>
    {
        private readonly Action<DownloadBytesProgress> action;

        public DownloadProgressHanlder(Action<DownloadBytesProgress> action)
        {
            this.action = action;
        }

        public void Report(DownloadBytesProgress value)
        {
            action.Invoke(value);
        }
    }
}
