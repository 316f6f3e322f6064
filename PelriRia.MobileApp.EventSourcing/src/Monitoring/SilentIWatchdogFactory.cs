/*
 * Factory that gives watchdogs which discard every log entry.
 */
namespace PelriRia.MobileApp.EventSourcing.Monitoring
{
    public class SilentIWatchdogFactory : IWatchdogFactory
    {
        public IWatchdog Build()
        {
            return new SilentWatchdog();
        }
    }
}
