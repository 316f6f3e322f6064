/*
 * A sink for WatchdogData entries, handed out per channel by IMonitor.
 */
namespace PelriRia.MobileApp.EventSourcing.Monitoring
{
    public interface IWatchdog
    {
        void Log(WatchdogData data);
    }
}
