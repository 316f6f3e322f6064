// Stand-in for Microsoft.AppCenter.Analytics: tracked events are kept in memory for the device to print.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static bool Enabled { get; private set; }

        public static List<KeyValuePair<string, IDictionary<string, string>>> Events { get; } = new List<KeyValuePair<string, IDictionary<string, string>>>();

        public static Task SetEnabledAsync(bool enabled)
        {
            Enabled = enabled;
            return Task.CompletedTask;
        }

        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            // Events are recorded even while Enabled is false, unlike App Center, which drops
            // events while Analytics is disabled.
            lock (Events)
                Events.Add(new KeyValuePair<string, IDictionary<string, string>>(name, properties));
        }
    }
}
