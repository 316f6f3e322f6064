/*
 * An ILogger whose Log ignores every message and does nothing.
 */
namespace PelriRia.MobileApp.Business.Logging
{
    public class ConsoleLogging : ILogger
	{
        public void Log(string msg)
        {
        }
    }
}
