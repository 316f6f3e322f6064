/*
 * Adapts the shared reader base to the one Android WebView given at construction: script
 * evaluation and URL loading go straight to that WebView, and colours become CSS strings for the
 * page.
 */
using Java.Interop;
using EpubDotNet.Core.ViewBases;
using EpubDotNet.Core.Services;
using Android.Webkit;
using Android.OS;
using Color = Android.Graphics.Color;

namespace EpubDotNet.Core.Droid
{
	public class DroidReaderView : ReaderViewBase<Color, EpubViewer>
	{
		private readonly WebView webview;

		public DroidReaderView(WebView webview, ReadingProgressService progressService, EpubViewer epubViewer, WordCountService wordCountService, UIInteraction uiInteraction, IEpubBookmarkService epubBookmarkService) : base(progressService, epubViewer, wordCountService, uiInteraction, epubBookmarkService)
		{
			this.webview = webview;
		}

		public override void EvaluateJavascript(string script)
		{
			// EvaluateJavascript on WebView exists from API level 19; older devices run the script
			// by loading it as a javascript: URL instead.
			if (((int)Build.VERSION.SdkInt) >= 19)
			{
				webview.EvaluateJavascript(script ?? "", null);
			}
			else
			{
				webview.LoadUrl("javascript:" + script);
			}
		}

		public override void LoadUrl(string url)
		{
			webview.LoadUrl(url);
		}

		public override string ToHtmlRGB(Color color)
		{
			// Alpha is dropped: a colour with R=255, G=128, B=0 becomes "rgb(255,128,0)".
			return string.Format("rgb({0},{1},{2})", (int)color.R, (int)color.G, (int)color.B);
		}
	}
}
