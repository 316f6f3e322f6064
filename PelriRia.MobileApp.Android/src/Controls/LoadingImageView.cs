/*
 * A relative layout that pairs an image view with a progress bar inside its own container, all
 * inflated from one layout resource and looked up by id in Initialize.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;


namespace PelriRia.MobileApp.Android.Controls
{
    public class LoadingImageView : RelativeLayout
    {
        #region Properties
       
        ProgressBar progressBar;
        ImageView imageView;

        RelativeLayout progressContainer;
        #endregion

        public LoadingImageView(Context context)
            : base(context)
        {
            Initialize(context);
        }

        public LoadingImageView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Initialize(context);


        }

        public LoadingImageView(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            Initialize(context);
        }
        #region Public Methods

        public void SetUrl(Uri url)
        {
            progressContainer.Visibility = ViewStates.Visible;
        }
        #endregion

        #region Private Methods

        void Initialize(Context context)
        {
            // Gives the view layout params that fill its parent in both directions before its
            // children are inflated.
            this.LayoutParameters = new RelativeLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent);
            // Inflating with this as root attaches the children, so the FindViewById lookups below
            // must come after it.
            Inflate(Context, Resource.Layout.loadingImageView, this);

            progressBar = FindViewById<ProgressBar>(Resource.Id.progressBar1);
            progressContainer = FindViewById<RelativeLayout>(Resource.Id.progressBarContainer);
            imageView = FindViewById<ImageView>(Resource.Id.image);
        }
        #endregion
    }
}
