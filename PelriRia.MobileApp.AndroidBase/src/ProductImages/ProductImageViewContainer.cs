/*
 * A RelativeLayout that holds a DelayLoadedImage child and sets it up on demand. ShowImage gives
 * that child a cover effect, the URL, the content description and focusability; HideImage clears
 * it. ImageUrl and ContentDescription must be set before ShowImage is called.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Widget;
using PelriRia.MobileApp.AndroidBase.Helpers;
using PelriRia.MobileApp.AndroidCore;

namespace PelriRia.MobileApp.AndroidBase.ProductImages
{
    public class ProductImageViewContainer : RelativeLayout
    {
        bool loaded = false;

        /// <summary>
        /// This is the JNI constructor the runtime uses when it wraps an existing Java object.
        /// </summary>
        public ProductImageViewContainer(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public ProductImageViewContainer(Context context)
            : base(context)
        {

        }

        public ProductImageViewContainer(Android.Content.Context context, IAttributeSet attrs) :
            base(context, attrs)
        { }

        public ProductImageViewContainer(Android.Content.Context context, IAttributeSet attrs, int defStyleAttr) :
            base(context, attrs, defStyleAttr)
        { }

        /// <summary>
        /// Found by scanning the direct children each time it is read. It is null if no child is a
        /// DelayLoadedImage.
        /// </summary>
        public DelayLoadedImage ProductImageView
        {
            get
            {
                return this.SubViews().OfType<DelayLoadedImage>().FirstOrDefault();
            }
        }

        public string ImageUrl { get; set; }

        /// <summary>
        /// ShowImage copies this value to the image view's ContentDescription.
        /// </summary>
        public string ContentDescription { get; set; }

        public void ShowImage()
        {
            // Nothing happens when the layout has no image child.
            if (this.ProductImageView == null)
                return;
            if (!loaded)
            {
                this.ProductImageView.SetImageEffect(new CoverEffect(this.Context));
                // new Uri throws if ImageUrl is null or is not an absolute URI.
                this.ProductImageView.SetUrl(new Uri(this.ImageUrl));
                this.ProductImageView.ContentDescription = ContentDescription;
                this.ProductImageView.Focusable = true;
            }
        }

        public void HideImage()
        {
            loaded = false;
            this.ProductImageView.Clear();
        }

    }
}
