/*
 * Writes trace messages to the Android log at Info level under the tag "Trace".
 */
using Android.Util;
using PelriRia.MobileApp.Business.Reporting;

namespace PelriRia.MobileApp.AndroidBase.Helpers
{
    public class Trace : ITrace
    {		
        public void Log(string message)
        {
            Android.Util.Log.Info("Trace", message);
        }
    }
}
