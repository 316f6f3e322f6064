/*
 * An image effect that draws a cover bitmap, stretched to the target size, onto the canvas. The
 * bitmap is decoded once from the drawable resources, and every instance shares it through a
 * static field.
 */
using System;
using System.Drawing;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using PelriRia.MobileApp.AndroidBase;
using PelriRia.MobileApp.AndroidCore;
using PelriRia.MobileApp.Business.Reporting;

namespace PelriRia.MobileApp.AndroidBase.ProductImages
{
    public class CoverEffect : IImageEffect
    {
        Context context;
        private static Android.Graphics.Bitmap cover;
        static object locked = new object();
        public CoverEffect(Context context)
        {
            this.context = context;
            // The lock keeps concurrent constructors from decoding the resource more than once.
            lock(locked)
            {
                if (CoverEffect.cover == null)
                    CoverEffect.cover = BitmapFactory.DecodeResource(context.Resources, AndroidBase.Resource.Drawable.cover_effect);
            }
        }
        public void Draw(Drawable drawable, Canvas canvas, Size size)
        {
            // If decoding produced no bitmap, drawing is skipped.
            if (cover == null)
                return;
            try
            {
                Paint p = new Paint { AntiAlias = true };

                var rectFinal = new Rect(0, 0, size.Width, size.Height);

                // The source rectangle is the whole bitmap and the destination is the requested
                // size, so the cover is scaled to fit.
                canvas.DrawBitmap(cover, new Rect(0, 0, cover.Width, cover.Height), rectFinal, p);
            }
            catch (System.Exception ex)
            {
                ErrorReportingUtility.Report(ex);
            }
        }

        /// <summary>
        /// Returns true, signalling that the original image must still be drawn together with this
        /// effect.
        /// </summary>
        public bool MustDrawOriginal()
        {
            return true;
        }
    }
}
