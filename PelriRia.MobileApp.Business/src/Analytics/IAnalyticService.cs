/*
 * Sends analytic events, timings and screen views, sets the user id, and creates Timing objects
 * for a category, name and label.
 */
namespace PelriRia.MobileApp.Business.Analytics
{
public interface IAnalyticService
{
    void SendEvent(string category, string name, string label, long value = 0);
    void SendTiming(string category, string name, string label, long value);
    void SetUserId(string userId);
    Timing Timing(string category, string name, string label);
    void SendView(string screenName);
}
}
