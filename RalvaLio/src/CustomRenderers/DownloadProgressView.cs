/*
 * A view exposing two bindable values, a float progress percentage and a progress colour, both
 * binding two-way. Each has a property-changed callback that passes the old and new values to a
 * private handler on the changed instance.
 */
using Xamarin.Forms;

namespace RalvaLio.CustomRenderers
{
	public class DownloadProgressView : View
	{
		public static readonly BindableProperty PercentageProgressProperty = BindableProperty.Create(
			nameof(PercentageProgress),
			typeof(float),
			typeof(DownloadProgressView),
			null,
			BindingMode.TwoWay,
			null,
			(obj, old, newV) =>
			{
				// A new value that is neither null nor a float makes the callback return early, so
				// the casts and the handler call are skipped.
				if (newV != null && !(newV is float)) return;
				(obj as DownloadProgressView)?.PercentageProgressChanged((float)old, (float)newV);
			});

		public float PercentageProgress
		{
			get => (float)GetValue(PercentageProgressProperty);
			set => SetValue(PercentageProgressProperty, value);
		}

		void PercentageProgressChanged(float oldPercentageProgress, float newPercentageProgress)
		{
		}

		public static readonly BindableProperty ProgressColorProperty = BindableProperty.Create(
			nameof(ProgressColor),
			typeof(Color),
			typeof(DownloadProgressView),
			null,
			BindingMode.TwoWay,
			null,
			(obj, old, newV) =>
			{
				// Same guard as for the percentage: a non-null value that is not a Color leaves
				// the handler uncalled.
				if (newV != null && !(newV is Color)) return;
				(obj as DownloadProgressView)?.ProgressColorChanged((Color)old, (Color)newV);
			});

		public Color ProgressColor
		{
			get => (Color)GetValue(ProgressColorProperty);
			set => SetValue(ProgressColorProperty, value);
		}

		void ProgressColorChanged(Color oldProgressColor, Color newProgressColor)
		{
		}
	}
}
