/*
 * Hooks a click handler onto an ImageButton while the behavior is attached, and on each click
 * awaits ViewHelpers.PlayScale on that button with 0.95 and 1.0.
 */
using System;
using Xamarin.Forms;
using RalvaLio.Helpers;

namespace RalvaLio.Behaviors
{
	public class ScaleImageButtonBehavior : Behavior<ImageButton>
	{
		protected override void OnAttachedTo(ImageButton imageButton)
		{
			imageButton.Clicked += ImageButton_Clicked;
			base.OnAttachedTo(imageButton);
		}

		protected override void OnDetachingFrom(ImageButton imageButton)
		{
			// Unsubscribing here stops the button from calling the handler after detach.
			imageButton.Clicked -= ImageButton_Clicked;
			base.OnDetachingFrom(imageButton);
		}

		/// <summary>
		/// Static, so it keeps no per-behavior state and finds its button through the sender.
		/// </summary>
		async static void ImageButton_Clicked(object sender, EventArgs e)
		{
            var button = (ImageButton)sender;

			await ViewHelpers.PlayScale(button, 0.95f, 1.0f);
		}
	}
}
