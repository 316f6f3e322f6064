/*
 * Fragment that shows a web page in a YsWebView loaded from ViewModel.WebviewLink, with a retry
 * button that reloads it. The page can call two registered JavaScript callbacks. ShowProduct
 * parses JSON arguments and runs the view model's product tap command. GetSignatureInfo signs a
 * URL: it joins the URL's host and path, the local date string and a random nonce, hashes that
 * with the configured secret key, and returns JSON to the named page callback. OnDestroy tears the
 * web view down.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using WebView = Android.Webkit.WebView;
using MvvmCross.Commands;
using PelriRia.Mobile.ViewModels;
using PelriRia.MobileApp.Android.Views.Base;
using PelriRia.MobileApp.Business.Helpers;
using PelriRia.MobileApp.Catalog;
using PelriRia.MobileApp.Helpers;
using PelriRia.MobileApp.Infrastructure.Helpers;
using PelriRia.MobileApp.AndroidBase.Controls;
using PelriRia.MobileApp.AndroidBase;

namespace PelriRia.MobileApp.Android.Views
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    public class ExplorerFragment : BaseFragment<ExplorerViewModel>
    {
        public const string FragmentName = "PelriRia.MobileApp.Android.Views.ExplorerFragment";
        protected override int FragmentId => Resource.Layout.ExplorerFragment;
        protected override bool ShowHamburgerMenu => true;
        protected override bool ShowToolbarTitle => false;
        protected override bool ShowToolbarPelriRiaLogo => true;

        private YsWebView webview;
        private Button reTryButton;
        private ScrollView errorView;
        private RelativeLayout loadingView;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            // Set-up the webview
            webview = view.FindViewById<YsWebView>(Resource.Id.web_view);          
            errorView = view.FindViewById<ScrollView>(Resource.Id.noConnectionView);
            reTryButton = view.FindViewById<Button>(Resource.Id.buttonReTry);
            loadingView = view.FindViewById<RelativeLayout>(Resource.Id.progressBar);

            // Hands the loading and error views to the web view before any page is loaded.
            webview.Init(loadingView, errorView);
            // Passing true also clears the on-disk cache, not only the in-memory one.
            webview.ClearCache(true);
            webview.RegisterJsCallBack("ShowProduct", ShowProduct);
			webview.RegisterJsCallBack("GetSignatureInfo", GetSignatureInfo);
			
            webview.LoadUrl(ViewModel.WebviewLink);

            // Stops Android from saving and restoring this view's state with the fragment.
            webview.SaveEnabled = false;

            reTryButton.Click += (sender, e) =>
            {
                webview.Reload();
            };

            return view;
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            // A fixed entry is always put in, so the saved bundle is never empty.
            outState.PutString("WORKAROUND_FOR_BUG_19917_KEY", "WORKAROUND_FOR_BUG_19917_VALUE");

            base.OnSaveInstanceState(outState);
        }

        public override void OnDestroy()
        {
            // Destroy releases the native web view and Dispose the managed wrapper; webview must
            // not be used after this.
            webview.Destroy();
            webview.Dispose();
            base.OnDestroy();
        }

        void GetSignatureInfo(string url, string callback)
		{
			// Eight random bytes encode to a 12-character Base64 nonce ending in one "=".
			byte[] bytes = new byte[8];
			using (var rng = RandomNumberGenerator.Create())
			{
				rng.GetBytes(bytes);
			}
			string nonce = Convert.ToBase64String(bytes);
			// The constructor throws if url is not a well-formed absolute URI.
			Uri uri = new Uri(url);
			// Scheme and query are left out: host "h" with path "/a/b" gives "h/a/b".
			string urlPath = uri.Host + uri.AbsolutePath;
			// Local time, formatted by the current culture; the exact string is also returned as
			// dt so the receiver can rebuild the signed message.
			string date = DateTime.Now.ToString();
			byte[] messageInByte = UTF8Encoding.UTF8.GetBytes(urlPath + date + nonce);
			byte[] secret = UTF8Encoding.UTF8.GetBytes(Config.SecretKey);
			YSSignatureSHA256 hashObj = new YSSignatureSHA256();
			byte[] finalBytes = hashObj.ComputeHash(messageInByte, secret);

			// The sign field has the form "YSWS <ApplicationId>:<Base64 hash>".
			string result = Newtonsoft.Json.JsonConvert.SerializeObject(new { dt = date, nonce = nonce, sign = "YSWS " + Config.ApplicationId + ":" + Convert.ToBase64String(finalBytes) });
			webview.InvokeJsCallback(callback, result);
		}

		void ShowProduct(string args, string callback)
		{
			ShowProductArg productArgs = args.FromJson<ShowProductArg>();

			// Empty and whitespace-only quicksearch values both become null before the command
			// runs.
			if (string.IsNullOrWhiteSpace(productArgs.quicksearch))
			{
				productArgs.quicksearch = null;
			}

			ViewModel.OnProductTapCommand.Execute(productArgs);
		}
    }
}
