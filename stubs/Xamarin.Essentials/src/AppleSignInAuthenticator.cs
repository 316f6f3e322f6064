// Stand-in for Xamarin.Essentials.AppleSignInAuthenticator: as on Android, Apple sign-in is not supported.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public class FeatureNotSupportedException : NotSupportedException
    {
        public FeatureNotSupportedException(string message)
            : base(message)
        {
        }
    }

    public class WebAuthenticatorResult
    {
        public string IdToken { get; set; }

        public Dictionary<string, string> Properties { get; } = new Dictionary<string, string>();
    }

    public static class AppleSignInAuthenticator
    {
        public static Task<WebAuthenticatorResult> AuthenticateAsync(Options options = null)
        {
            throw new FeatureNotSupportedException("Apple sign-in is not supported on Android.");
        }

        public class Options
        {
            public bool IncludeFullNameScope { get; set; }

            public bool IncludeEmailScope { get; set; }
        }
    }
}
