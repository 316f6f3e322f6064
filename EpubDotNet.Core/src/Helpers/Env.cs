/*
 * Says whether the code runs as a console application or as a mobile application.
 */
namespace EpubDotNet.Core.Helpers
{
    public enum Env
    {
        ConsoleApp,
        MobileApp
    }
}
