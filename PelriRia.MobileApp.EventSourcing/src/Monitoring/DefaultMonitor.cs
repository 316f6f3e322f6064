/*
 * Keeps one watchdog per channel name, built by the injected factory; every access to the map goes
 * through this monitor's lock.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelriRia.MobileApp.EventSourcing.Monitoring
{
    public class DefaultMonitor : IMonitor
    {
        private readonly IWatchdogFactory factory;
        private readonly Dictionary<string, IWatchdog> channels = new Dictionary<string, IWatchdog>();
        private readonly object locker = new object();

        public DefaultMonitor(IWatchdogFactory factory)
        {
            this.factory = factory;
        }

        public IEnumerable<string> GetChannels()
        {
            lock (locker)
            {
                // Returns a copy, so callers can enumerate while other threads add channels.
                return channels.Keys.ToList();
            }
        }

        public bool ChannelExists(string channel)
        {
            lock (locker)
            {
                return channels.ContainsKey(channel);
            }
        }
        
        public void CreateChannel(string channel)
        {
            lock (locker)
            {
                // An existing channel is replaced with a new watchdog instead of failing on the
                // duplicate key.
                if (channels.ContainsKey(channel))
                    channels.Remove(channel);

                channels.Add(channel, factory.Build());
            }
        }

        public IWatchdog GetChannel(string channel)
        {
            lock (locker)
            {
                // An unknown channel gives null rather than an exception.
                return channels.TryGetValue(channel, out var watchdog) ? watchdog : null;
            }
        }
    }
}
