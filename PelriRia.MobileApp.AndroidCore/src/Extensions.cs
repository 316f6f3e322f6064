/*
 * Frees images shown by views. Bitmap drawables are detached from their view, recycled and
 * disposed in a later callback, while other drawables are disposed at once. Both free methods use
 * the same destroyed check and the same detach-then-recycle order. They differ only in how that
 * callback is run and whether its exceptions are swallowed.
 */
using System;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Microsoft.FSharp.Core;

public static class Extensions
{
    /// <summary>
    /// Queues the action on the view's message queue and swallows any exception it throws, so a
    /// failing callback never reaches the UI loop. The F# function is invoked with null as its unit
    /// argument.
    /// </summary>
    public static void tryPost(this View v, FSharpFunc<Unit, Unit> action)
    {
        v.Post(() =>
        {
            try
            {
                action.Invoke(null);
            }
            catch (Exception)
            {
            }
        });
    }

    /// <summary>
    /// A zero native handle or a missing bitmap counts as destroyed, so callers skip recycling
    /// rather than touch a released Java object.
    /// </summary>
    public static bool isBitmapDrawableDestroyed(BitmapDrawable b)
    {
        if (b.Handle == IntPtr.Zero || b.Bitmap == null)
        {
            return true;
        }
        return b.Bitmap.IsRecycled;
    }

    public static void freeImageDisplay(IImageDisplay view)
    {
        Drawable drawable = view.Drawable;
        if (drawable == null)
        {
            return;
        }
        BitmapDrawable bitmapDrawable = drawable as BitmapDrawable;
        if (bitmapDrawable != null)
        {
            Helpers.runOnUi(FSharpFunc<Unit, Unit>.FromConverter(_ =>
            {
                if (!isBitmapDrawableDestroyed(bitmapDrawable))
                {
                    Bitmap bitmap = bitmapDrawable.Bitmap;
                    // Detaching before Recycle keeps the view from drawing a bitmap that has
                    // already been recycled.
                    view.SetImageDrawable(null);
                    bitmap.Recycle();
                    bitmap.Dispose();
                    bitmapDrawable.Dispose();
                }
                return null;
            }));
            return;
        }
        // Non-bitmap drawables are disposed immediately on the calling thread, without going
        // through the callback.
        view.Drawable.Dispose();
    }

    public static void freeImg(ImageView view)
    {
        Drawable drawable = view.Drawable;
        BitmapDrawable bitmapDrawable = drawable as BitmapDrawable;
        if (bitmapDrawable != null)
        {
            FSharpFunc<Unit, Unit> recycle = FSharpFunc<Unit, Unit>.FromConverter(_ =>
            {
                if (!isBitmapDrawableDestroyed(bitmapDrawable))
                {
                    Bitmap bitmap = bitmapDrawable.Bitmap;
                    view.SetImageDrawable(null);
                    bitmap.Recycle();
                    bitmap.Dispose();
                    bitmapDrawable.Dispose();
                }
                return null;
            });
            tryPost(view, recycle);
            return;
        }
        if (drawable != null)
        {
            view.Drawable.Dispose();
        }
    }

    public interface IImageDisplay
    {
        void SetImageDrawable(Drawable drawable);

        string Key { get; set; }

        Drawable Drawable { get; }
    }
}
