/*
 * A minimal logging abstraction that takes a single message string.
 */
namespace PelriRia.MobileApp.Business.Logging
{
public interface ILogger
{
    void Log(string msg);
}
}
