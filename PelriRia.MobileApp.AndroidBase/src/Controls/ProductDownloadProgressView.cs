/*
 * Draws a download progress indicator: a background fill with a centred, masked bar whose coloured
 * part grows with Progress. OnDraw builds a fresh bitmap through GetLoadingBitmap on every pass,
 * draws it centred and then disposes it. The mask bitmap is decoded once into a static field that
 * all instances share. Colour strings override the resource defaults when they are non-null.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Util;
using Android.Widget;

namespace PelriRia.MobileApp.AndroidBase.Controls
{
	public class ProductDownloadProgressView : View
	{
		/// <summary>
		/// Used as a fraction of the bar width. With a 200 px wide view the bar is 100 px, so
		/// Progress 0.4 fills 40 px.
		/// </summary>
		public double Progress { get; set; }
		public int ProductId { get; set; }
		public string ProgressColor { get; set; }
		public string ProgressEmptyColor { get; set; }
		public string BackgroundColor { get; set; }

		/// <summary>
		/// Static, so it is decoded on the first Initialize and reused by every later instance.
		/// </summary>
		static Bitmap bmpMask;
		static Color loadingEmptyColor;
		static Color loadingFullColor;
		static Color backgroundColor;

		public ProductDownloadProgressView(Context context) : base(context)
		{
			Initialize();
		}

		public ProductDownloadProgressView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Initialize();
		}

		public ProductDownloadProgressView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			Initialize();
		}

		void Initialize()
		{		
			if (Build.VERSION.SdkInt >= BuildVersionCodes.Honeycomb)
			{
				// Layer types exist from Honeycomb on; earlier versions skip this call.
				SetLayerType(LayerType.Software, null);
			}
			if (bmpMask == null)
				bmpMask = BitmapFactory.DecodeResource(Resources, Resource.Drawable.ico_loadingbook_mask);
		}

		Bitmap GetLoadingBitmap()
		{
			string defaultLoadingFullColor = Resources.GetString(Resource.Color.pelriRiaAccentBlue);
			string defaultLoadingEmptyColor = Resources.GetString(Resource.Color.defaultLoadingEmptyColor);

			// Keeps the mask's proportions. A 50x100 mask gives ratio 2, so a 100 px wide bar
			// becomes 100x200.
			double aspectRatio = (double)bmpMask.Height / bmpMask.Width;

			int widthBmp = (int)(Width / 2.0);
			var rect = new Rect(0, 0, widthBmp, (int)(widthBmp * aspectRatio));

			var b = Bitmap.CreateBitmap(widthBmp, (int)(widthBmp * aspectRatio), Bitmap.Config.Argb8888);
			var c = new Canvas(b);

			var p = new Paint();
			p.AntiAlias = true;

			// The parsed empty colour is also stored in the static loadingEmptyColor.
			p.Color = loadingEmptyColor = Color.ParseColor(ProgressEmptyColor != null ? ProgressEmptyColor : defaultLoadingEmptyColor);
			c.DrawRect(rect, p);

			p.Color = Color.ParseColor(ProgressColor != null ? ProgressColor : defaultLoadingFullColor);
			c.DrawRect(new Rect(0, 0, (int)(widthBmp * Progress), rect.Bottom), p);

			// DstOut keeps the drawn colours only where the mask is transparent, so the mask's
			// opaque shape is cut out of the bar.
			p.SetXfermode(new PorterDuffXfermode(PorterDuff.Mode.DstOut));
			c.DrawBitmap(bmpMask, new Rect(0, 0, bmpMask.Width, bmpMask.Height), rect, p);

			return b;
		}

		protected override void OnDraw(Canvas canvas)
		{
			string defaultProductProgressBackgroundColor = Resources.GetString(Resource.Color.defaultProductProgressBackgroundColor);

			int e = bmpMask.Width / bmpMask.Height;
			var rect = new Rect(0, 0, Width, Height);
			var loadingBitmap = GetLoadingBitmap();

			var backgroundPaint = new Paint();
			backgroundPaint.AntiAlias = true;

			backgroundPaint.Color = Color.ParseColor(BackgroundColor != null ? BackgroundColor : defaultProductProgressBackgroundColor);
			canvas.DrawRect(rect, backgroundPaint);

			float x = (Width - loadingBitmap.Width) / 2f;
			float y = (Height - loadingBitmap.Height) / 2f;

			canvas.DrawBitmap(loadingBitmap, x, y, null);
			// A new bitmap is created on each draw, so it is released right after use.
			loadingBitmap.Dispose();

		}
	}
}
