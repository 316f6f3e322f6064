/*
 * Stages of a monitored step, with Unknown as the default zero value.
 */
namespace PelriRia.MobileApp.EventSourcing.Monitoring
{
    public enum WatchdogStatus
    {
        Unknown,
        Begin,
        Succeed,
        Failed
    }
}
