/*
 * Queues actions onto the Android main thread and reports, rather than rethrows, any exception
 * they raise.
 */
using System;
using Android.OS;
using PelriRia.MobileApp.Business.Reporting;
using PelriRia.MobileApp.Business.Services;

namespace PelriRia.MobileApp.AndroidBase.Helpers
{
    public class AndroidThreadManager : IThreadManager
    {
        public void BeginInvokeOnMainThread(Action action)
        {
            Handler handler = new Handler(Looper.MainLooper);
            // Post returns at once; the action runs later on the main looper.
            handler.Post(() =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    // The exception is caught here so it does not propagate into the main thread's
                    // message loop.
                    ErrorReportingUtility.Report(ex);
                }
            });
        }
    }
}
