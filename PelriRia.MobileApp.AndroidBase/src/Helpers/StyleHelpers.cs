/*
 * Computes screen-dependent sizes for product images and sets the status bar colour from the
 * theme. Image widths and sizes are memoized in static dictionaries keyed by images per line,
 * padding and orientation. Entries are never removed, so a value is computed once and then reused
 * for the life of the process. GetProductImageSize builds on GetImageWidth, and
 * GetMainProductImageContainerSize builds on the status bar and action bar height helpers. Both
 * scale ProductImageSize so that its aspect ratio is kept.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace PelriRia.MobileApp.AndroidBase.Helpers
{
    public static class StyleHelpers
    {
        /// <summary>
        /// The key is imagesPerLine only.
        /// </summary>
        private static Dictionary<int, int> imageSizeCache = new Dictionary<int, int>();
        /// <summary>
        /// The key is the paddings argument.
        /// </summary>
        private static Dictionary<float, SizeF> homeImagesComputationCache = new Dictionary<float, SizeF>();
        /// <summary>
        /// Holds one entry per screen orientation.
        /// </summary>
        private static Dictionary<Orientation, SizeF> productImagesComputationCache = new Dictionary<Orientation, SizeF>();

        #region Propriétés

        /// <summary>
        /// Reference image dimensions; the size helpers keep this width-to-height ratio.
        /// </summary>
        private static SizeF productImageSize = new SizeF(250, 319);
        public static SizeF ProductImageSize
        {
            get { return productImageSize; }
            set { productImageSize = value; }
        }
        #endregion

        #region Style
        /// <summary>
        /// Runs only on Lollipop and later. Any exception is caught and ignored, which leaves the
        /// bar colour unchanged.
        /// </summary>
        public static void SetStatusBarColor(this Activity context)
        {
            try
            {
                if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
                {
                    context.Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
                    TypedValue myTypedValue = new TypedValue();
                    // Reads the theme's colorPrimaryDark. GetColor falls back to 0 when the
                    // attribute is absent.
                    var colorPrimaryDarkColorResource = context.ObtainStyledAttributes(myTypedValue.Data, new[] { 
                        Android.Resource.Attribute.ColorPrimaryDark 
                    });
                    int colorPrimaryDark = colorPrimaryDarkColorResource.GetColor(0, 0);
                    context.Window.SetStatusBarColor(new Android.Graphics.Color(colorPrimaryDark));
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns the width in pixels available to each of imagesPerLine images placed across the
        /// screen.
        /// </summary>
        public static int GetImageWidth(this Context context, int imagesPerLine, bool followOriention = false)
        {
            if (imageSizeCache.ContainsKey(imagesPerLine))
                return imageSizeCache[imagesPerLine];

            var size = new Android.Graphics.Point();
            DisplayMetrics metrics = new DisplayMetrics();
            var windowMngr = context.GetSystemService(Context.WindowService).JavaCast<IWindowManager>();
            windowMngr.DefaultDisplay.GetMetrics(metrics);
            size.X = metrics.WidthPixels;
            size.Y = metrics.HeightPixels;
            // By default the shorter side of the display is used, which is the portrait width,
            // whatever the current orientation.
            var displayWidth = Math.Min(size.X, size.Y);
            // With followOriention set on a display whose width exceeds its height, rotation 90 or
            // 270 picks the longer side and any other rotation picks the shorter side.
            if (followOriention && size.X > size.Y)
            {
                if (windowMngr.DefaultDisplay.Rotation == SurfaceOrientation.Rotation90 ||
                     windowMngr.DefaultDisplay.Rotation == SurfaceOrientation.Rotation270)
                    displayWidth = size.X;
                else
                    displayWidth = size.Y;
            }
            // A count of zero or less gets the whole width instead of dividing by zero.
            if (imagesPerLine <= 0)
            {
                imageSizeCache.Add(imagesPerLine, displayWidth);
                return displayWidth;
            }
            else
            {
                // This is integer division; for example, a width of 1080 with 3 images per line
                // gives 360.
                imageSizeCache.Add(imagesPerLine, displayWidth / imagesPerLine);
                return displayWidth / imagesPerLine;
            }
        }

        //Width : (parent.width - margins/paddings - paddings)
        //Height: (width*image.height)/image.width           
        public static SizeF GetProductImageSize(this Context context, float paddings = 0)
        {
            // For a given padding value, the first computed size is returned on every later call.
            if (homeImagesComputationCache.ContainsKey(paddings))
                return homeImagesComputationCache[paddings];

            // Takes the width of one of three images per line, minus the paddings and a third of
            // the paddings. For example, 360 − 30 − 10 = 320 for paddings 30.
            var computedWidth = context.GetImageWidth(3, false) - paddings - paddings / 3;
            // This is the scale from the reference width. With the example above, 250 / 320 =
            // 0.78125, so the height is 319 / 0.78125 ≈ 408.3, stored as 408.
            var ratio = ProductImageSize.Width / computedWidth;
            // A ratio of zero or less falls back to 1, which keeps the reference height.
            if(ratio <= 0)
                ratio = 1;
            var height = ProductImageSize.Height / ratio;

            var size = new SizeF(computedWidth, (int)height);
            homeImagesComputationCache.Add(paddings, size);

            return size;
        }

        public static int GetStatusBarHeight(this Context context) 
        {
            int result = 0;
            // Looks up the platform's status_bar_height dimension. The result stays 0 if the
            // resource is not found.
            int resourceId = context.Resources.GetIdentifier("status_bar_height", "dimen", "android");

            if (resourceId > 0) {
                result = context.Resources.GetDimensionPixelSize(resourceId);
            }
            return result;
        }

        public static int GetActionBarHeight(this Context context) 
        {        
            int result = 0;
            var tv = new TypedValue();
            // Resolves the theme's actionBarSize. The result stays 0 when the theme does not
            // define it.
            var res = context.Theme.ResolveAttribute(Android.Resource.Attribute.ActionBarSize,tv,true); 
            if (res) result = TypedValue.ComplexToDimensionPixelSize(tv.Data, context.Resources.DisplayMetrics);   
            return result;
        }

        /// <summary>
        /// The container is half of the screen height left after the status and action bars, and
        /// its width is scaled to keep the reference aspect ratio.
        /// </summary>
        public static SizeF GetMainProductImageContainerSize(this Activity activity)
        {
            var currentOrientation = activity.Resources.Configuration.Orientation;
            if(productImagesComputationCache.ContainsKey(currentOrientation))
                return productImagesComputationCache[currentOrientation];
            
            var actionBarHeight = activity.GetActionBarHeight();
            var statusBarHeight = activity.GetStatusBarHeight();
            var screenHeight = activity.Resources.DisplayMetrics.HeightPixels;
            // For example, 1920 − 168 − 72 = 1680, halved to 840.
            var computedHeight = (screenHeight - actionBarHeight - statusBarHeight) * 0.5f;
            // With the example above, 319 / 840 ≈ 0.3798, so the width is 250 / 0.3798 ≈ 658.3,
            // stored as 658.
            var ratio = ProductImageSize.Height / computedHeight;
            if(ratio <= 0)
                ratio = 1;
            var width = ProductImageSize.Width / ratio;
            var size = new SizeF((int)width, computedHeight);
            // This uses indexer assignment, so an orientation already present is overwritten
            // instead of causing a throw.
            productImagesComputationCache[currentOrientation] = size;

            return size;
        }
       
        #endregion
    }
}
