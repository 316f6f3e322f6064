/*
 * Holds one process-wide container, readable and replaceable from anywhere.
 */
using PelriRia.MobileApp.EventSourcing.Monitoring;

namespace PelriRia.MobileApp.EventSourcing
{
    public static class Configuration
    {
        public static IContainer Container { get; set; }
    }
}
