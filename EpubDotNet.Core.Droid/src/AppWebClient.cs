using System;
using Android.Content;
using Android.Webkit;

namespace EpubDotNet.Core.Droid
{
	public class AppWebClient : WebViewClient
	{
		private readonly Action<string> _onPageFinished;
		private string _retriedUrl;

		public AppWebClient(Action<string> onPageFinished)
		{
			_onPageFinished = onPageFinished;
		}

		public override bool ShouldOverrideUrlLoading(WebView view, string url)
		{
			// Non-web links (no scheme, or host localhost) stay in the view; anything else goes to
			// an external app through ActionView.
			Android.Net.Uri uri = Android.Net.Uri.Parse(url).NormalizeScheme();

			// Web URLs must be opened in browser instead of app.
			if (uri.Host != "localhost" && uri.Scheme != "")
			{
				// URL links
				Intent intent = new Intent(Intent.ActionView, uri);
				view.Context.StartActivity(intent);
			}
			else
			{
				_retriedUrl = null;
				view.LoadUrl(url);
			}

			// Always true, because every URL is either handed to another app or loaded here
			// explicitly.
			return true;
		}

		public override void OnReceivedError(WebView view, ClientError errorCode, string description, string failingUrl)
		{
			try
			{
				// Only the local book server is retried; the page is reloaded once after a load error
				// from it.
				if (failingUrl.StartsWith("http://localhost") && failingUrl != _retriedUrl)
				{
					_retriedUrl = failingUrl;
					view.LoadUrl(failingUrl);
				}
			}
			catch (Exception) { }
		}

		public override void OnPageFinished(WebView view, string url)
		{
			// Runs before the base call, so the owner learns of the finished load first.
			_onPageFinished?.Invoke(url);
			base.OnPageFinished(view, url);
		}
	}
}
