namespace PelriRia.MobileApp.Business.Reporting
{
/// <summary>
/// Gravity level of Log Message in the operationnal context of the Application
/// Cf. App Logging strategy
/// </summary>
public enum LogLevel
{
    /// <summary>
    /// Levels ordered from most to least severe.
    /// </summary>
    Error,
    Warning,
    Info
}
}
