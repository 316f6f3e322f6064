// Stand-in for Microsoft.AppCenter.Crashes: error reports are kept in memory for the device to print.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Microsoft.AppCenter.Crashes
{
    public class ErrorReport
    {
        public Exception Exception { get; set; }

        public IDictionary<string, string> Properties { get; set; }
    }

    public static class Crashes
    {
        public static bool Enabled { get; private set; }

        public static List<ErrorReport> Reports { get; } = new List<ErrorReport>();

        public static Task SetEnabledAsync(bool enabled)
        {
            Enabled = enabled;
            return Task.CompletedTask;
        }

        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            lock (Reports)
                Reports.Add(new ErrorReport { Exception = exception, Properties = properties });
        }

        // Reports live only in memory, so no crash of an earlier session is known.
        public static Task<bool> HasCrashedInLastSessionAsync() => Task.FromResult(false);

        public static Task<ErrorReport> GetLastSessionCrashReportAsync() => Task.FromResult<ErrorReport>(null);
    }
}
