/*
 * Registry of named channels, each giving an IWatchdog to log to; CreateChannel adds one.
 */
using System.Collections.Generic;

namespace PelriRia.MobileApp.EventSourcing.Monitoring
{
    public interface IMonitor
    {
        IEnumerable<string> GetChannels();

        bool ChannelExists(string channel);

        void CreateChannel(string channel);

        IWatchdog GetChannel(string channel);
    }
}
