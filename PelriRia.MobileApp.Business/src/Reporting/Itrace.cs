namespace PelriRia.MobileApp.Business.Reporting
{
/// <summary>
/// Logging of application state, warnings, errors
/// </summary>
public interface ITrace
{
    void Log(string message);
}
}
