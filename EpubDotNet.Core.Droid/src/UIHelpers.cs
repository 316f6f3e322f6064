/*
 * Builds a full-screen horizontal LinearLayout holding a single large ProgressBar and returns it
 * for the caller to attach as a loading view.
 */
using System;
using Android.Views;
using Android.Widget;

namespace EpubDotNet.Core.Droid
{
	public static class UIHelpers
	{
		public static View CreateProgressLayout(Android.App.Activity activity)
		{
			var mainLayout = new Android.Widget.LinearLayout(activity);
			mainLayout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
			mainLayout.Orientation = Android.Widget.Orientation.Horizontal;

			var progressLayoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
			// In a horizontal parent, this child gravity centers the bar vertically, while
			// MatchParent width lets it span the screen.
			progressLayoutParams.Gravity = GravityFlags.Center;

			// The null attribute set with this default style attribute gives the large spinner
			// appearance.
			var progressBar = new Android.Widget.ProgressBar(activity, null, Android.Resource.Attribute.ProgressBarStyleLarge);
			progressBar.LayoutParameters = progressLayoutParams;
			mainLayout.AddView(progressBar);

			return mainLayout;
		}
	}
}
