// Stand-in for Xamarin.Essentials.Platform: the stand-ins need nothing from the activity or from permission requests.
using System;

namespace Xamarin.Essentials
{
    public static class Platform
    {
        public static void Init(object activity, object bundle)
        {
        }

        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Array grantResults)
        {
        }
    }
}
