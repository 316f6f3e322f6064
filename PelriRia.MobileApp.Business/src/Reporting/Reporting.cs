/*
 * Sends errors to App Center Crashes through extension methods on strings, exceptions and
 * aggregate exceptions. The string overloads wrap the message in a new Exception. The dictionary
 * overload counts the error, splits an AggregateException into one report per inner exception,
 * drops Info level, and otherwise forwards with the current UserContext infos. Only the overload
 * taking method and class names contacts App Center, and it does nothing unless App Center is
 * configured. The file also holds a fixed error text, an exception whose stack trace is supplied
 * by the caller, and a plain exception type for hotspot networks.
 */
using Microsoft.AppCenter;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using PelriRia.MobileApp.Business.Helpers;
using PelriRia.MobileApp.Business.Services;

namespace PelriRia.MobileApp.Business.Reporting
{
    public enum LogLevel
    {
        Error,
        Warning,
        Info
    }

    public static class ErrorReportingUtility
    {
        /// <summary>
        /// Incremented on every non-null call of the dictionary overload, including Info reports
        /// and each level of an aggregate.
        /// </summary>
        public static int ErrorCount = 0;

        public static void Report(this string message,
            LogLevel level = LogLevel.Error)
        {
            Report(new Exception(message), null, level);
        }

        public static void Report(this string message,
            string @class, string method,
            LogLevel level = LogLevel.Error)
        {
            Report(new Exception(message), method, @class, null, "");
        }

        public static void Report(this AggregateException ex,
            Dictionary<string, object> extraData = null,
            LogLevel level = LogLevel.Error)
        {
            if (ex == null)
                return;

            foreach (var e in ex.InnerExceptions)
            {
                e.Report(extraData, level);
            }
        }

        public static void Report(this Exception exception, string method,
            string className, Dictionary<string, string> additionalData = null,
            string additionalMessage = "")
        {
            if (AppCenter.Configured)
            {

                Dictionary<string, string> d = new Dictionary<string, string> {
                    { "Class", className },
                    { "Method", method },
                    { "Exception:", JsonConvert.SerializeObject( exception ) },
                    { "Message", exception.Message },
                    { "AdditionalMessage",  additionalMessage } };

                if (additionalData != null)
                {
                    foreach (var item in additionalData)
                    {
                        // Dictionary.Add throws on a key already present, such as Class or Method;
                        // when reached from the dictionary overload that throw is swallowed and
                        // nothing is tracked.
                        d.Add(item.Key, item.Value);
                    }
                }

                //Log exception to Appcenter
                Crashes.TrackError(exception, d);
            }
        }

        public static void Report(this Exception ex,
            Dictionary<string, object> extraData = null,
            LogLevel level = LogLevel.Error)
        {
            if (ex == null)
                return;

            ErrorCount++;

            if (ex is AggregateException)
            {
                // Entering here with an aggregate of two inner exceptions raises ErrorCount by
                // three: once here and once for each inner report.
                Report(ex as AggregateException, null, level);
            }
            else
            {
                if (level == LogLevel.Info)
                {
                    // Info is counted above but never sent.
                    return;
                }

                try
                {
                    // Method and class are left empty, and the UserContext infos become the report
                    // properties; any failure while reporting is ignored.
                    Report(ex, "", "", UserContext.Current.Infos);
                }
                catch { }
            }
        }
    }

    internal class Errors
    {
        public const string PlatformNotSupported = "Current platform is not supported";
    }

    internal class FakeException : Exception
    {
        private string stackTrace;
        public FakeException(string message, string stackTrace) : base(message)
        {
            this.stackTrace = stackTrace;
        }

        public override string StackTrace
        {
            get
            {
                return stackTrace;
            }
        }
    }

    public class NetworkOnHotspotException : Exception
    {
        public NetworkOnHotspotException()
        {
        }

        public NetworkOnHotspotException(string message)
            : base(message)
        {
        }

        public NetworkOnHotspotException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
