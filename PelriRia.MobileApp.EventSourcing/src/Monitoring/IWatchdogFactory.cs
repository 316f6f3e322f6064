/*
 * Makes a watchdog without a channel name, unlike IMonitor.GetChannel.
 */
namespace PelriRia.MobileApp.EventSourcing.Monitoring
{
    public interface IWatchdogFactory
    {
        IWatchdog Build();
    }
}
