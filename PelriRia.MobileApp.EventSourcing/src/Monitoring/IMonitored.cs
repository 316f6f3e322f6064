namespace PelriRia.MobileApp.EventSourcing.Monitoring
{
    /// <summary>
    /// Something that logs to the watchdog of its own channel.
    /// </summary>
    public interface IMonitored
    {
        string Channel { get; }

        IMonitor Monitor { get; }
    }
}
