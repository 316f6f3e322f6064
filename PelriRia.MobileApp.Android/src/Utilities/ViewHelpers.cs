/*
 * Holds Android helpers shared by views: turning a launch intent's notification extras into a
 * NotificationDataModel for NotificationsHandler, choosing a product type badge, reading the
 * device country, and starting services. HandleNotificationIntent accepts two shapes. One is the
 * JSON bytes that NotificationsUtilities.NotifyUser stores under "NotifData"; the other is loose
 * extras marked by an "ActionIntent" key, which are copied into a string dictionary. Each shape's
 * marker extra is removed before it is handled, so one marker is not handled twice.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using Java.Util;
using Newtonsoft.Json;
using PelriRia.Mobile.ViewModels.Helpers;
using PelriRia.Mobile.ViewModels.Models;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.Business.Products.Services.Concretes;
using PelriRia.MobileApp.Business.Reporting;
using PelriRia.MobileApp.Services;

namespace PelriRia.MobileApp.Android.Utilities
{
    public static class ViewHelpers
    {
        public static async Task HandleNotificationIntent(Intent intent)
        {
            Bundle extras = intent.Extras;
            if (extras != null)
            {
                var keys = extras.KeySet();

                var actionKeyInExtras = "ActionIntent";

                byte[] notifDataBytes = intent.GetByteArrayExtra("NotifData");

                if (notifDataBytes != null)
                {
                    // Removed once handled, so the resumes of the activity it started don't handle it again.
                    intent.RemoveExtra("NotifData");
                    await NotificationsHandler.HandleNotificationClick(JsonConvert.DeserializeObject<NotificationDataModel>(Encoding.ASCII.GetString(notifDataBytes)));
                }
                else if (keys != null && keys.Contains(actionKeyInExtras))
                {
                    // Values are read as Java objects and turned into strings, so non-string
                    // extras such as numbers are passed on as text.
                    Java.Lang.Object notifType = extras.Get("NotificationType");
                    Java.Lang.Object url = extras.Get("URL");
                    Java.Lang.Object productId = extras.Get("ProductId");
                    Java.Lang.Object actionInData = extras.Get("ActionInData");
                    Java.Lang.Object notifId = extras.Get("NotifId");

                    intent.RemoveExtra(actionKeyInExtras);
                    var data = new Dictionary<string, string>();
                    // This entry is always added; the other five keys are copied only when their
                    // string form is non-blank, so missing or empty extras leave no entry.
                    data.Add("WakedupApp", true.ToString());

                    if (!String.IsNullOrWhiteSpace(notifType?.ToString()))
                    {
                        data.Add("NotificationType", notifType.ToString());
                    }
                    if (!String.IsNullOrWhiteSpace(url?.ToString()))
                    {
                        data.Add("URL", url.ToString());
                    }
                    if (!String.IsNullOrWhiteSpace(productId?.ToString()))
                    {
                        data.Add("ProductId", productId.ToString());
                    }
                    if (!String.IsNullOrWhiteSpace(actionInData?.ToString()))
                    {
                        data.Add("ActionInData", actionInData.ToString());
                    }
                    if (!String.IsNullOrWhiteSpace(notifId?.ToString()))
                    {
                        data.Add("NotifId", notifId.ToString());
                    }

                    await NotificationsHandler.HandleNotificationClick(new NotificationDataModel() { Data = data });
                }
            }
        }
        public static void SetBookTypeIconSource(this ImageView imageView, ProductModel product)
        {
            try
            {
                // Maps the product category to a badge drawable, and any category not listed falls
                // back to the document badge. For example, BookType.Podcast gives the audio label.
                int? drawableId = product.CategoryId switch
                {
                    (int)BookType.Ebook or (int)BookType.Pdf => Resource.Drawable.ebook_label,
                    (int)BookType.Video or (int)BookType.Videocourse => Resource.Drawable.video_label,
                    (int)BookType.Audio or (int)BookType.Podcast => Resource.Drawable.audio_label,
                    (int)BookType.Document or (int)BookType.Ppt or (int)BookType.Flipbook or (int)BookType.Powerpoint or (int)BookType.Epub or (int)BookType.Doc or (int)BookType.Rdf or (int)BookType.Docx => Resource.Drawable.doc_label,
                    (int)BookType.Image or (int)BookType.Png or (int)BookType.Jpg or (int)BookType.Bmp or (int)BookType.Ico => Resource.Drawable.picture_label,
                    (int)BookType.Slideshow or (int)BookType.Question => Resource.Drawable.qanda_label,
                    _ => Resource.Drawable.doc_label,
                };

                imageView.SetImageResource((int)drawableId);
                imageView.Visibility = global::Android.Views.ViewStates.Visible;
            }
            catch (Exception e)
            {
                // Any failure, such as a null product, is reported and the badge is hidden instead
                // of the exception reaching the caller.
                ErrorReportingUtility.Report(e, nameof(SetBookTypeIconSource), nameof(ViewHelpers));
                imageView.Visibility = global::Android.Views.ViewStates.Invisible;
            }
        }

        public static async Task<bool> IsUserInFrance(this Context context)
        {
            (string countryShortName, string countryFullName) = await GetCountry(context);
            // Both the two-letter code and the display name must match, ignoring case. The display
            // name is in the device language, so a German-language device shows "Frankreich" and
            // gets false. When the code came from the stored fallback, the locale has no country,
            // its display name is empty, and the result is false.
            return countryShortName?.ToLower() == "fr" && countryFullName?.ToLower() == "france";
        }

        public static async Task<(string countryShortName, string countryFullName)> GetCountry(Context context)
        {
            string shortCountryName = string.Empty;
            Locale locale;
            // API 24 and later expose a locale list whose first entry is the user's top choice;
            // older versions expose a single locale.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.N)
            {
                locale = context.Resources.Configuration.Locales.Get(0);
            }
            else
            {
                locale = context.Resources.Configuration.Locale;
            }
            if (!string.IsNullOrWhiteSpace(locale.Country))
            {
                shortCountryName = locale.Country;
            }
            else
            {
                //If no value found in device locale, we check for the last known value of country code
                shortCountryName = await Xamarin.Essentials.SecureStorage.GetAsync("LastCountryCode");
            }
            // The display name always comes from the device locale, even when the code came from
            // secure storage, and the stored code may be null.
            return (shortCountryName, locale.DisplayCountry);
        }

        /// <summary>
        /// Starts service T with an optional action and extras. On API 26 and later it uses
        /// StartForegroundService, which requires the service to call StartForeground soon after it
        /// starts, as NotificationReportForegroundService does in OnStartCommand.
        /// </summary>
        public static void YSStartForegroundServiceCompat<T>(this Context context, Bundle args = null, string action = null) where T : global::Android.App.Service
        {
            var intent = new Intent(context, typeof(T));
            if (!string.IsNullOrEmpty(action))
            {
                intent.SetAction(action);
            }
            if (args != null)
            {
                intent.PutExtras(args);
            }
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                context.StartForegroundService(intent);
            }
            else
            {
                context.StartService(intent);
            }
        }

        /// <summary>
        /// Serializes the product and the download message to UTF-8 JSON byte arrays under the two
        /// AndroidConstants extra keys, then starts ProductFileDownloadService with a plain
        /// StartService call.
        /// </summary>
        public static void StartDownload(this Context context, ProductModel product, ProductFileService.DownloadProductBackgroundMessage productFileService)
        {
            var args = new Bundle();
            byte[] prodBytesArray = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(product));
            byte[] productFileServiceBytesArray = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(productFileService));

            args.PutByteArray(AndroidConstants.ProductExtra, prodBytesArray);
            args.PutByteArray(AndroidConstants.ProductDownloadServiceExtra, productFileServiceBytesArray);

            var intent = new Intent(context, typeof(Services.ProductFileDownloadService));
            intent.PutExtras(args);
            context.StartService(intent);
        }
    }
}
