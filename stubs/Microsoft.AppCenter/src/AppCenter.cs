// Stand-in for Microsoft.AppCenter: nothing is sent; the settings are kept for the device to print.
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter
{
    public enum LogLevel
    {
        Verbose,
        Debug,
        Info,
        Warn,
        Error,
        Assert,
        None
    }

    public class CustomProperties
    {
        public Dictionary<string, string> Values { get; } = new Dictionary<string, string>();

        public CustomProperties Set(string key, string value)
        {
            Values[key] = value;
            return this;
        }
    }

    public static class AppCenter
    {
        public static bool Configured { get; private set; }

        public static LogLevel LogLevel { get; set; } = LogLevel.Assert;

        public static string UserId { get; private set; }

        public static CustomProperties Properties { get; private set; }

        public static void Start(string appSecret, params Type[] services)
        {
            // The secret and services are ignored: unlike App Center, no listed service is started
            // or enabled here.
            Configured = true;
        }

        public static void SetUserId(string userId)
        {
            UserId = userId;
        }

        public static void SetCustomProperties(CustomProperties customProperties)
        {
            Properties = customProperties;
        }
    }
}
