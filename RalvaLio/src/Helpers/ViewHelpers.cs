/*
 * Extension methods that pulse a view: it scales to a start value, pauses, then scales to an end
 * value.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalvaLio.Helpers
{
	public static class ViewHelpers
	{
		/// <summary>
		/// Dips to 0.99 and returns to full size 1.
		/// </summary>
		public static async Task PlayScale(this View view)
		{
			await view.PlayScale(0.99f, 1f);
		}

		public static async Task PlayScale(this View view, float start, float end)
		{
			// Two 50 ms linear steps around a 100 ms pause take about 200 ms in all.
			await view.ScaleTo(start, 50, Easing.Linear);
			await Task.Delay(100);
			await view.ScaleTo(end, 50, Easing.Linear);
		}
	}
}
