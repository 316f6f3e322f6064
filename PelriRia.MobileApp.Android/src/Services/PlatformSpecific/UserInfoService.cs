/*
 * Android implementation of IUserInfoService, registered with the Xamarin.Forms DependencyService
 * by the assembly attribute. It reads the country through ViewHelpers and the device language from
 * the app context's resource configuration.
 */
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using PelriRia.Mobile.ViewModels.PlatformSpecificServices;
using PelriRia.MobileApp.Android.Utilities;

[assembly: Xamarin.Forms.Dependency(typeof(PelriRia.MobileApp.Android.Services.PlatformSpecific.UserInfoService))]

namespace PelriRia.MobileApp.Android.Services.PlatformSpecific
{
    public class UserInfoService : IUserInfoService
    {
        public Task<(string country, string localized)> GetCountry()
        {
            return ViewHelpers.GetCountry(Application.Context);
        }

        

        public string GetDeviceLanguageCode()
        {
            var context = Application.Context;

            Java.Util.Locale locale;
            // API 24 added a locale list whose first entry is the user's top preference; older
            // versions expose a single locale.
            if ((int)Build.VERSION.SdkInt >= 24)
            {
                locale = context.Resources.Configuration.Locales.Get(0);
            }
            else
            {
                locale = context.Resources.Configuration.Locale;
            }

            // Returns the three-letter ISO 639-2 code, e.g. eng rather than en.
            return locale.ISO3Language;
        }
    }
}
