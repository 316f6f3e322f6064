/*
 * Logging helpers for anything exposing a monitor and a channel. Each public method fills a
 * WatchdogData with a status and the current UTC time and passes it to the private overload, which
 * creates the channel on first use and writes to its watchdog. WatchdogBegin returns a new id that
 * callers hand to WatchdogAck or WatchdogException, so the closing entry shares the begin entry's
 * id.
 */
using System;

namespace PelriRia.MobileApp.EventSourcing.Monitoring
{
    public static class WatchdogExtensions
    {
        private static void WatchdogNotify(this IMonitored monitored, WatchdogData data)
        {
            var monitor = monitored.Monitor;
            // Channels are created lazily, so a bus needs no setup before its first log entry.
            if (!monitor.ChannelExists(monitored.Channel))
                monitor.CreateChannel(monitored.Channel);

            var log = monitor.GetChannel(monitored.Channel);
            log.Log(data);
        }

        public static void WatchdogNotify(
            this IMonitored monitored,
            string name,
            string message = "",
            int retryCount = 0,
            WatchdogStatus status = WatchdogStatus.Unknown,
            Guid? id = null)
        {
            // Status is Unknown by default; a missing id gets a fresh one, so such notices stand
            // alone.
            monitored.WatchdogNotify(new WatchdogData
            {
                Id = id ?? Guid.NewGuid(),
                Name = name,
                Message = message,
                RetryCount = retryCount,
                Status = status,
                Time = DateTime.UtcNow
            });
        }

        public static Guid WatchdogBegin(
            this IMonitored monitored,
            string name,
            string message = "",
            int retryCount = 0)
        {
            var id = Guid.NewGuid();
            monitored.WatchdogNotify(new WatchdogData
            {
                Id = id,
                Name = name,
                Message = message,
                RetryCount = retryCount,
                Status = WatchdogStatus.Begin,
                Time = DateTime.UtcNow
            });

            return id;
        }

        public static void WatchdogAck(
            this IMonitored monitored,
            string name,
            string message = "",
            int retryCount = 0,
            Guid? id  = default(Guid?))
        {
            // Without an id the success entry gets a fresh one and is linked to no begin entry.
            monitored.WatchdogNotify(new WatchdogData
            {
                Id = id ?? Guid.NewGuid(),
                Name = name,
                Message = message,
                RetryCount = retryCount,
                Status = WatchdogStatus.Succeed,
                Time = DateTime.UtcNow
            });
        }

        public static void WatchdogException(
            this IMonitored monitored,
            string name,
            Exception exception,
            Guid? id = default(Guid?),
            int retryCount = 0)

        {
            // Only the exception's message is logged; a null exception throws
            // NullReferenceException here.
            monitored.WatchdogNotify(new WatchdogData
            {
                Id = id.HasValue ? id.Value : Guid.NewGuid(),
                Name = name,
                Message = exception.Message,
                RetryCount = retryCount,
                Status = WatchdogStatus.Failed,
                Time = DateTime.UtcNow
            });
        }
    }
}
