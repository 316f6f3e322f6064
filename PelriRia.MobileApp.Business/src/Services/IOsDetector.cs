/*
 * Reports the platform; AccountService labels every platform that is not Android as iOS.
 */
namespace PelriRia.MobileApp.Business.Services
{
public interface IOsDetector
{
    bool IsAndroid { get; }

    bool IsIos { get; }
}
}
