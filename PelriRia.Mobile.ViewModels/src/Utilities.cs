/*
 * Provides shared view-model helpers: an extension that finds a neutral culture by its
 * three-letter ISO language name, a routine that stops playing audio before another product is
 * opened, and a shortcut to the localized cancel button text.
 */
using Xamarin.Forms;
using System;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.Business.Reporting;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.Business.Products.Services;
using System.Linq;
using MediaManager;
using MediaManager.Library;
using System.Collections.Generic;
using PelriRia.Mobile.ViewModels.Helpers;

namespace PelriRia.Mobile.ViewModels
{
    public static class Utilities
    {
        
        public static System.Globalization.CultureInfo From3LetterISOName(this string name)
        {
            // The name is lower-cased before comparison. The method returns null when no neutral
            // culture matches, and a null name throws.
            return System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.NeutralCultures)
                .FirstOrDefault(c => c.ThreeLetterISOLanguageName == name.ToLower());
        }
        public static void StopAudioPlayerBeforeNavigation(ProductModel product)
        {
            try
            {
                var mediaPlayer = MvvmCross.Mvx.IoCProvider.Resolve<MediaManager.IMediaManager>();
                var saver = MvvmCross.Mvx.IoCProvider.Resolve<AudioBookmarkSaver>();
                // Playback is stopped only when all of these hold: the product has MP3 content,
                // the queue is not empty, the first queued item differs from the product in both
                // image URI and title, and audio is playing. For example, a queued item with the
                // same title but a different image is left playing.
                if (product.Extensions.HasMp3() && mediaPlayer.Queue != null && mediaPlayer.Queue.Any() && 
                    mediaPlayer.Queue.FirstOrDefault().ImageUri != product.ImageUrl && 
                    mediaPlayer.Queue.FirstOrDefault().Title != product.Title &&
                    mediaPlayer.IsPlaying())
                {
                    // The bookmark saver's event is cleared before playback stops and the queue is
                    // emptied.
                    saver.ClearEvent();
                    mediaPlayer.Stop();
                    mediaPlayer.Queue.Clear();
                }
            }
            catch (Exception e)
            {
                // Any exception, including a failure to resolve the player or the saver, is
                // reported and swallowed, so navigation continues.
                ErrorReportingUtility.Report(e, nameof(StopAudioPlayerBeforeNavigation), nameof(Utilities));
            }
        }

        /// <summary>
        /// Reads the resource on every access rather than caching it.
        /// </summary>
        public static string GetCancelResourceText => Resources.TextResources.CancelButtonText;
    }
}
