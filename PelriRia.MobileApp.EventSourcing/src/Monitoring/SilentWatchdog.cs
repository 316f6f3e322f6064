/*
 * Watchdog whose Log accepts entries and does nothing with them.
 */
namespace PelriRia.MobileApp.EventSourcing.Monitoring
{
    public class SilentWatchdog : IWatchdog
    {
        public void Log(WatchdogData data)
        {            
        }
    }
}
