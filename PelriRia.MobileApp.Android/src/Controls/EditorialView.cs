/*
 * Builds an editorial block of two images with 16dp side margins, optionally over a background
 * image. BuildView downloads both images, sets or clears the background, waits for a layout pass
 * when the width is still unknown, then stacks the images vertically below 350dp of width or
 * places them side by side otherwise, giving each a height that keeps its bitmap's aspect ratio.
 * The background image goes through a file cache under paths from the storage service, while the
 * two front images are downloaded afresh on every call. Failures while building are passed to
 * error reporting.
 */
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;

using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;
using PelriRia.MobileApp.Android.Utilities;
using PelriRia.MobileApp.Business.Cms;
using PelriRia.MobileApp.Business.Reporting;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.Infrastructure.Helpers;
using PelriRia.MobileApp.Services;

namespace PelriRia.MobileApp.Android.Controls
{
    public class EditorialView : RelativeLayout
    {
        /// <summary>
        /// Maps an image URL to the local file path that LoadBitmap uses as its cache.
        /// </summary>
        private IStorageDirectories storage;
        /// <summary>
        /// Supplies the download stream for cache misses in LoadBitmap.
        /// </summary>
        private IImageDownloadService downloadService;

        public EditorialView(Context context) : base(context)
        {
            // Both services are resolved before Initialize runs, so they are ready by the time
            // BuildView is called.
            storage = MvvmCross.Mvx.IoCProvider.Resolve<IStorageDirectories>();
            downloadService = MvvmCross.Mvx.IoCProvider.Resolve<IImageDownloadService>();
            this.Initialize(context);
        }

        public LinearLayout LinearLayout { get; set; }
        public ImageView ImageView1 { get; set; }
        public ImageView ImageView2 { get; set; }

        private void Initialize(Context context)
        {
            // -1 and -2 are MATCH_PARENT and WRAP_CONTENT: full parent width, height wrapping the
            // content.
            var layoutParameters = new LayoutParams(-1, -2);
            layoutParameters.RightMargin = (int)DisplayMetrics.ConvertDpToPixel(Context, 16);
            layoutParameters.LeftMargin = (int)DisplayMetrics.ConvertDpToPixel(Context, 16);
            this.LayoutParameters = layoutParameters;
            // The layout is inflated into this view, so the child lookups below find its image
            // views.
            Inflate(Context, Resource.Layout.editorial_view_layout, this);
            this.LinearLayout = FindViewById<LinearLayout>(Resource.Id.linearLayoutEditorial);
            this.ImageView1 = FindViewById<ImageView>(Resource.Id.imageView1);
            this.ImageView2 = FindViewById<ImageView>(Resource.Id.imageView2);
        }

        /// <summary>
        /// As an async void method, callers cannot await it; every exception is caught and reported
        /// inside.
        /// </summary>
        public async void BuildView(EditorialModel model, int dividerSpacingDp, bool isFirst, bool isLast, bool needBackgroundImage = false)
        {
            try
            {
                float androidSpacingDivider = DisplayMetrics.ConvertDpToPixel(Context, dividerSpacingDp);

                string img1 = GetFullImageUrl(model.FirstImage).ToString();
                string img2 = GetFullImageUrl(model.SecondImage).ToString();
                // These downloads are synchronous and block the calling thread until both images
                // arrive.
                Bitmap bmp1 = GetImageBitmapFromUrl(img1);
                Bitmap bmp2 = GetImageBitmapFromUrl(img2);
                ImageView1.SetImageBitmap(bmp1);
                ImageView2.SetImageBitmap(bmp2);

                if (needBackgroundImage)
                {
                    string backgroundImage = GetFullImageUrl(model.BackgroundImage).ToString();
                    // Unlike the two front images, the background is read through the on-disk
                    // cache.
                    Bitmap bmp3 = await LoadBitmap(backgroundImage);
                    Background = new BitmapDrawable(bmp3);
                }
                else
                {
                    Background = null;
                }

                int breakpoint = 350; //dp
                // Width is zero until the view has been laid out; a posted action runs after the
                // layout pass, so the width is read then.
                if (this.Width == 0)
                {
                    var laidOut = new TaskCompletionSource<bool>();
                    Post(() => laidOut.TrySetResult(true));
                    await laidOut.Task;
                }
                float widthDp = DisplayMetrics.ConvertPixelsToDp(Context, this.Width);

                var imageView1Params = new global::Android.Widget.LinearLayout.LayoutParams(-1, -2, 0.5f);
                var imageView2Params = new global::Android.Widget.LinearLayout.LayoutParams(-1, -2, 0.5f);
                // Example at density 3: a width of 900px is 300dp, under the 350dp breakpoint, so
                // each image fills the full 900px and its height is scaled by 900 over the bitmap
                // width.
                if (widthDp < breakpoint)
                {
                    imageView1Params.Height = (int)(((float)this.Width / (float)bmp1.Width) * bmp1.Height);
                    imageView2Params.Height = (int)(((float)this.Width / (float)bmp2.Width) * bmp2.Height);
                    this.LinearLayout.Orientation = global::Android.Widget.Orientation.Vertical;
                    imageView1Params.BottomMargin = (int)DisplayMetrics.ConvertDpToPixel(Context, dividerSpacingDp);
                }
                else
                {
                    // Example: width 1080px and a 16dp divider at density 3 (48px) give (1080 -
                    // 48) / 2 = 516px per image, so an 800x600 bitmap gets height 516 / 800 * 600
                    // = 387px.
                    float singleWidth = (this.Width - DisplayMetrics.ConvertDpToPixel(Context, dividerSpacingDp)) / 2;
                    imageView1Params.Height = (int)((singleWidth / bmp1.Width) * bmp1.Height);
                    imageView2Params.Height = (int)((singleWidth / bmp2.Width) * bmp2.Height);
                    // Half of the divider goes on each facing side, so the gap between the images
                    // adds up to the full divider.
                    imageView1Params.RightMargin = (int)DisplayMetrics.ConvertDpToPixel(Context, dividerSpacingDp / 2);
                    imageView2Params.LeftMargin = (int)DisplayMetrics.ConvertDpToPixel(Context, dividerSpacingDp / 2);
                    this.LinearLayout.Orientation = global::Android.Widget.Orientation.Horizontal;
                }
                this.ImageView1.LayoutParameters = imageView1Params;
                this.ImageView2.LayoutParameters = imageView2Params;
                var layoutParameters = new LayoutParams(-1, -2);
                // The first block gets a 16dp top margin and the others 42dp; only the last block
                // gets a 16dp bottom margin. These margins go on the inner LinearLayout, not on
                // this view.
                layoutParameters.TopMargin = (int)DisplayMetrics.ConvertDpToPixel(Context, isFirst ? 16 : 42);
                layoutParameters.BottomMargin = (int)DisplayMetrics.ConvertDpToPixel(Context, isLast ? 16 : 0);
                this.LinearLayout.LayoutParameters = layoutParameters;
            }
            catch (Exception ex)
            {
                ErrorReportingUtility.Report(ex);
            }
        }

        private Bitmap GetImageBitmapFromUrl(string url)
        {
            // An empty download leaves the result null.
            Bitmap imageBitmap = null;
            using (var webClient = new WebClient())
            {
                var imageBytes = webClient.DownloadData(url);
                if (imageBytes != null && imageBytes.Length > 0)
                {
                    imageBitmap = BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length);
                }
            }
            return imageBitmap;
        }

        private async Task<Bitmap> LoadBitmap(string url)
        {
            var path = storage.GetHomeImageStoragePath(url);
            // The image is written to a temporary file first and only moved into place once
            // the copy has completed.
            if (!File.Exists(path))
            {
                var tempPath = path + ".tmp";
                using(Stream stream = await downloadService.DownloadImage(url))
                using (FileStream fs = File.Create(tempPath)) {
                    await stream.CopyToAsync(fs);
                }
                // If the final file appeared while downloading, the existing file is kept and the
                // temporary copy is discarded.
                if (!File.Exists(path))
                {
                    File.Move(tempPath, path);
                }
                else
                {
                    File.Delete(tempPath);
                }
            }
            // The bitmap is always decoded from the cached file, whether it was just written or
            // already present.
            return await BitmapFactory.DecodeFileAsync(path);
        }

        private Uri GetFullImageUrl(string filename)
        {
            // The filename is resolved against the editorial service's base URL.
            return UrlHelper.Combine(new Uri(Business.Helpers.Config.GetEditorialServiceUrl()), filename);
        }
    }
}
