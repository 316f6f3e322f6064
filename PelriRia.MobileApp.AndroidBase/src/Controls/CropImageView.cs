/*
 * Shows an image scaled to cover the whole view and cropped, by recomputing the image matrix
 * whenever the view is laid out or framed. Initialize switches the scale type to Matrix, and
 * ComputeImageMatrix then fills one axis and shifts the visible window along the other by the two
 * percentage fields.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace PelriRia.MobileApp.AndroidBase.Controls
{
	public class CropImageView : ImageView
	{
		/// <summary>
		/// Fractions of the spare image size skipped before the visible window starts: 0.5 centres
		/// the crop horizontally, 0 keeps the top edge.
		/// </summary>
		private float mWidthPercent = 0.5f;
		private float mHeightPercent = 0;

		public CropImageView(Android.Content.Context context) : base(context)
		{
			Initialize();
		}

		public CropImageView(Android.Content.Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Initialize();
		}

		public CropImageView(Android.Content.Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			Initialize();
		}

		private void Initialize()
		{
			// ImageView only applies ImageMatrix when the scale type is Matrix.
			this.SetScaleType(ImageView.ScaleType.Matrix);
		}

		protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
		{
			this.ComputeImageMatrix();
			base.OnLayout(changed, left, top, right, bottom);
		}

		protected override bool SetFrame(int l, int t, int r, int b)
		{
			this.ComputeImageMatrix();
			return base.SetFrame(l, t, r, b);
		}

		private void ComputeImageMatrix()
		{
			var mtx = this.ImageMatrix;

			float scale;

			// Get the size of the ImageView
			var viewWidth = Width - PaddingLeft - PaddingRight;
			var viewHeight = Height - PaddingTop - PaddingBottom;

			// Get the intrinsic size of the image
			var drawableWidth = 0;
			var drawableHeight = 0;

			if (Drawable != null)
			{
				drawableWidth = Drawable.IntrinsicWidth;
				drawableHeight = Drawable.IntrinsicHeight;
			}

			// Compares aspect ratios by cross-multiplying, with no division. Example: a 200x100
			// image in a 100x100 view gives 20000 > 10000, so scale = 100/100 = 1, wr = hr = 100,
			// cropX = 0.5*(200-100) = 50, cropY = 0, and the middle 100 pixels are shown.
			if (drawableWidth * viewHeight > drawableHeight * viewWidth)
			{
				scale = (float) viewHeight / (float) drawableHeight;
			}
			else
			{
				scale = (float) viewWidth / (float) drawableWidth;
			}

			var wr = viewWidth / scale;
			var hr = viewHeight / scale;

			var cropX = mWidthPercent * (drawableWidth - wr);
			var cropY = mHeightPercent * (drawableHeight - hr);

			var drawableRect = new RectF(cropX, cropY, cropX + wr, cropY + hr);
			var viewRect = new RectF(0, 0, viewWidth, viewHeight);

			// Fill maps the cropped drawable rectangle exactly onto the padded view area.
			mtx.SetRectToRect(drawableRect, viewRect, Matrix.ScaleToFit.Fill);

			ImageMatrix = mtx;
		}
	}
}
