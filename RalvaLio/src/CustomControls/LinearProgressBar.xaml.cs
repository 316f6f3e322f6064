/*
 * A progress bar whose fill rectangle is sized to a percentage of the main grid's width. Each
 * bindable property's static change callback forwards to an instance method. A new percentage
 * animates the fill's WidthRequest over 500 ms toward its target width. A grid size change instead
 * cancels that animation and sets the width directly. Both paths act only when the grid has a
 * positive width and the percentage is at most 100.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalvaLio.CustomControls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LinearProgressBar : ContentView
	{
		/// <summary>
		/// The same name is used to commit the progress animation and to abort it in
		/// UpdateFillForSize, so the two paths refer to one animation.
		/// </summary>
		private const string ProgressAnimationName = "ProgressIncreaseAnimation";

		public static readonly BindableProperty StrokeProperty = BindableProperty.Create(
			"Stroke", typeof(Brush), typeof(LinearProgressBar), null, BindingMode.TwoWay, null,
			(obj, old, newV) => {
				if (newV == null || newV is Brush) {
					LinearProgressBar linearProgressBar = obj as LinearProgressBar;

					Brush oldBrush = (Brush)old;
					Brush newBrush = (Brush)newV;
					linearProgressBar?.StrokeChanged(oldBrush, newBrush);
				}
			});
		private void StrokeChanged(Brush oldStroke, Brush newStroke)
		{

		}
		public Brush Stroke
		{
			get => (Brush)GetValue(StrokeProperty);
			set => SetValue(StrokeProperty, value);
		}
		public static readonly BindableProperty StrokeThicknessProperty = BindableProperty.Create(
			"StrokeThickness", typeof(double), typeof(LinearProgressBar), null, BindingMode.TwoWay, null,
			(obj, old, newV) => {
				// Only a double new value reaches StrokeThicknessChanged.
				if (newV is double newStrokeThickness) {
					LinearProgressBar linearProgressBar = obj as LinearProgressBar;

					double oldStrokeThickness = (double)old;
					linearProgressBar?.StrokeThicknessChanged(oldStrokeThickness, newStrokeThickness);
				}
			});
		private void StrokeThicknessChanged(double oldStrokeThickness, double newStrokeThickness)
		{
			// The fill is inset by the thickness on every side. For example, a thickness of 2
			// leaves a 2-unit gap around the fill.
			this.FillRectangle.Margin = new Thickness(newStrokeThickness);
		}
		public double StrokeThickness
		{
			get => (double)GetValue(StrokeThicknessProperty);
			set => SetValue(StrokeThicknessProperty, value);
		}

		public static readonly BindableProperty ProgressBackgroundProperty = BindableProperty.Create(
			"ProgressBackground", typeof(Brush), typeof(LinearProgressBar), null, BindingMode.TwoWay, null,
			(obj, old, newV) => {
				if (newV == null || newV is Brush) {
					LinearProgressBar linearProgressBar = obj as LinearProgressBar;

					Brush oldBrush = (Brush)old;
					Brush newBrush = (Brush)newV;
					linearProgressBar?.ProgressBackgroundChanged(oldBrush, newBrush);
				}
			});
		private void ProgressBackgroundChanged(Brush oldProgressBackground, Brush newProgressBackground)
		{

		}
		public Brush ProgressBackground
		{
			get => (Brush)GetValue(ProgressBackgroundProperty);
			set => SetValue(ProgressBackgroundProperty, value);
		}

		public static readonly BindableProperty EmptyBackgroundProperty = BindableProperty.Create(
			"EmptyBackground", typeof(Brush), typeof(LinearProgressBar), null, BindingMode.TwoWay, null,
			(obj, old, newV) => {
				if (newV == null || newV is Brush) {
					LinearProgressBar linearProgressBar = obj as LinearProgressBar;

					Brush oldBrush = (Brush)old;
					Brush newBrush = (Brush)newV;
					linearProgressBar?.EmptyBackgroundChanged(oldBrush, newBrush);
				}
			});
		private void EmptyBackgroundChanged(Brush oldEmptyBackground, Brush newEmptyBackground)
		{

		}
		public Brush EmptyBackground
		{
			get => (Brush)GetValue(EmptyBackgroundProperty);
			set => SetValue(EmptyBackgroundProperty, value);
		}

		public static readonly BindableProperty PercentageProgressProperty = BindableProperty.Create(
			"PercentageProgress", typeof(float), typeof(LinearProgressBar), null, BindingMode.TwoWay, null,
			(obj, old, newV) => {
				if (newV is float newProgressPercentage) {
					LinearProgressBar linearProgressBar = obj as LinearProgressBar;

					var oldValue = (float)old;

					// Values above 100 are ignored, and the fill keeps its current width.
					if (newProgressPercentage <= 100 && linearProgressBar.MainGrid.Width > 0) {
						// Width is read at the moment of the change. Until the grid has been laid
						// out, the fill is set by the grid's SizeChanged handler instead.
						var mainContainerSize = linearProgressBar.MainGrid.Width;

						// Worked example: 40 percent becomes 0.4, and a grid width of 250 gives a
						// target fill width of 100.
						var percentageProgressConverter = new decimal(newProgressPercentage) / new decimal(100);
						var newFillSize = new decimal(mainContainerSize) * percentageProgressConverter;

						// The animation starts from the fill's current requested width, so a
						// change made mid-animation continues from where the fill is. When that
						// width is 0, it starts from 0.1 instead.
						var startTransaction = linearProgressBar.FillRectangle.WidthRequest == 0 ? 0.1 : linearProgressBar.FillRectangle.WidthRequest;

						var animation = new Animation(v => linearProgressBar.FillRectangle.WidthRequest = v, startTransaction, (double)newFillSize, Easing.Linear);
						// The animation ticks every 16 ms for 500 ms. The finished callback writes
						// the exact target width, so the fill ends on the computed size whatever
						// value the last tick produced.
						animation.Commit(linearProgressBar, ProgressAnimationName, 16, 500, Easing.Linear, (v, c) => linearProgressBar.FillRectangle.WidthRequest = (double)newFillSize);
					}
				}
			});
		public float PercentageProgress
		{
			get => (float)GetValue(PercentageProgressProperty);
			set => SetValue(PercentageProgressProperty, value);
		}

		public LinearProgressBar()
		{
			InitializeComponent();
			// Resizing the grid recomputes the fill from the current percentage.
			MainGrid.SizeChanged += (s, e) => UpdateFillForSize();
		}

		private void UpdateFillForSize()
		{
			if (MainGrid.Width > 0 && PercentageProgress <= 100) {
				// Any running animation is aborted, because its target was computed from the old
				// grid width and would otherwise overwrite the new size.
				this.AbortAnimation(ProgressAnimationName);
				// Example: a grid width of 300 at 50 percent gives a fill width of 150.
				FillRectangle.WidthRequest = MainGrid.Width * PercentageProgress / 100;
			}
		}
	}
}
