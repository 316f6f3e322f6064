/*
 * A WebView that bridges page JavaScript and C# handlers. Init enables JavaScript, installs a
 * Client and exposes a Xamarin object. After loads, the script functions Native and NativeAsync
 * are injected; they forward to Xamarin.call or callAsync, which look up handlers registered by
 * name through RegisterJsCallBack. InvokeJsCallback goes the other way: it builds a call with
 * JSON-encoded arguments and runs it on the UI thread. Only the constructor taking loading and
 * error views calls Init; the others leave the view unconfigured until Init is called.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Android.Content;
using Android.Graphics;
using Android.Net.Http;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Java.Interop;
using Newtonsoft.Json;
using PelriRia.MobileApp.Business.Reporting;

namespace PelriRia.MobileApp.AndroidBase.Controls
{
	public class YsWebView : WebView
	{
		/// <summary>
		/// One handler per JavaScript action name.
		/// </summary>
		private Dictionary<string, Action<string, string>> jsActions = new Dictionary<string, Action<string, string>>();

		public YsWebView(Context context, View loadingView = null, View errorView = null) : base(context)
		{
			this.Init(loadingView, errorView);
		}

        public YsWebView(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public YsWebView(Context context, IAttributeSet attrs) : base(context, attrs)
		{

		}

		public YsWebView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{

		}

		public YsWebView(Context context, IAttributeSet attrs, int defStyle, bool privateBrowsing) : base(context, attrs, defStyle, privateBrowsing)
		{

		}

		public View LoadingView
		{
			get;
			set;
		}

		public View ErrorView
		{
			get;
			set;
		}

		public void Init(View loadingView = null, View errorView = null)
		{
			this.LoadingView = loadingView;
			this.ErrorView = errorView;
			// With a null URL checker, the Client leaves navigation decisions to the base
			// WebViewClient.
			this.SetWebViewClient(new Client(this, null, this.LoadingView, this.ErrorView));
			this.SetWebChromeClient(new WebChromeClient());
			this.Settings.JavaScriptEnabled = true;
			this.Settings.LoadWithOverviewMode = true;
			this.Settings.UseWideViewPort = true;
			// The page reaches this object under the name Xamarin, which the injected script
			// calls.
			this.AddJavascriptInterface(new Xamarin(this), "Xamarin");
		}

		public void SetUrlChecker(Func<string, bool> urlChecker)
		{
			// Replaces the current client with one that reuses the stored loading and error views,
			// so call it after Init.
			this.SetWebViewClient(new Client(this, urlChecker, this.LoadingView, this.ErrorView));
		}

		/// <summary>
		/// Example: name "done" with args "a" and b"c produces done("a", "b\"c"); because JSON
		/// encoding escapes the quote. No args produce done();.
		/// </summary>
		public void InvokeJsCallback(string name, params string[] args)
		{
		    if (string.IsNullOrWhiteSpace(name))
		        return;
			var script = new StringBuilder();
			script.Append(name);
			script.Append("(");
			for (var i = 0; i < args.Length; i++)
			{
				var arg = args[i];
				script.Append(JsonConvert.SerializeObject(arg));
				if (i < (args.Length - 1))
				{
					script.Append(", ");
				}
			}
			script.Append(");");
		    var injectScript = script.ToString();
		    // Post runs the script on the view's thread. Bridge methods arrive on a background
		    // thread, so handlers may call this directly.
		    this.Post(
		        () =>
		    {
                // EvaluateJavascript exists from KitKat on; older versions run the script through
                // a javascript: URL.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat)
					EvaluateJavascript(injectScript, null);
				else
					base.LoadUrl("javascript:" + injectScript + ";");
			});
		}

		/// <summary>
		/// Registering an existing name replaces the earlier handler.
		/// </summary>
		public void RegisterJsCallBack(string function, Action<string, string> callback)
		{
			if (jsActions.ContainsKey(function))
				jsActions[function] = callback;
            else
                jsActions.Add(function, callback);
		}

		/// <summary>
		/// Unknown names are silently ignored. For async calls, callback is the name the page
		/// passed to NativeAsync, and a handler can pass it to InvokeJsCallback.
		/// </summary>
		void TryInvoke(string function, string data, string callback = null)
		{
			Action<string, string> action;
			if (jsActions.TryGetValue(function, out action))
			{
				action(data, callback);
			}
		}

		void Load(Uri uri)
		{
			if (uri != null)
			{
				base.LoadUrl(uri.AbsoluteUri);
			    // Injected as soon as the load starts; OnPageFinished injects again, because a new
			    // document does not keep earlier functions.
			    this.InjectNativeFunctionScript();
			}
		}

		public override void LoadUrl(string url)
		{
		    // new Uri throws for strings that are not absolute URIs.
		    Load(new Uri(url));
		}

		public override void LoadUrl(string url, IDictionary<string, string> additionalHttpHeaders)
		{
			base.LoadUrl(url, additionalHttpHeaders);
		    this.InjectNativeFunctionScript();
		}

		private void InjectNativeFunctionScript()
		{
		    
			var script = new StringBuilder();
			script.Append("function Native(action, data){ ");
			// Objects are turned into JSON text, so the native side always receives a string.
			script.Append("Xamarin.call(action,  (typeof data == \"object\") ? JSON.stringify(data) : data);");
		    script.Append("}");
			script.Append("function NativeAsync(action, data, callback){ ");
			script.Append("Xamarin.callAsync(action,  (typeof data == \"object\") ? JSON.stringify(data) : data, callback);");
			script.Append("}");

		    this.Inject(script.ToString());

		}

	    private void Inject(string script)
		{
			base.LoadUrl(string.Format("javascript: {0}", script));
		}

	    public class Xamarin : Java.Lang.Object
	    {
	        /// <summary>
	        /// A weak reference, so the Java-side bridge does not keep the view alive. Once the
	        /// view is collected, calls are dropped.
	        /// </summary>
	        private readonly WeakReference<YsWebView> webHybrid;

	        public Xamarin(YsWebView webHybrid)
	        {
	            this.webHybrid = new WeakReference<YsWebView>(webHybrid);
	        }

	        /// <summary>
	        /// Both attributes are needed for page script to see this method as Xamarin.call.
	        /// </summary>
	        [JavascriptInterface]
	        [Export("call")]
	        public void Call(string function, string data)
	        {
	            YsWebView handler;
	            if (this.webHybrid.TryGetTarget(out handler))
	            {
	                handler.TryInvoke(function, data);
	            }
	        }

	        [JavascriptInterface]
	        [Export("callAsync")]
	        public void CallAsync(string function, string data, string callback)
	        {
	            YsWebView handler;
	            if (this.webHybrid.TryGetTarget(out handler))
	            {
	                handler.TryInvoke(function, data, callback);
	            }
	        }
	    }

        class Client : WebViewClient
		{
			private readonly WeakReference<YsWebView> webHybrid;
			private readonly Func<string, bool> urlChecker;
			private readonly View spinner;
			private readonly View errorView;
		    private ITrace trace = new PelriRia.MobileApp.AndroidBase.Helpers.Trace();

            public Client(YsWebView webHybrid, Func<string, bool> urlChecker, View spinner, View errorView)
			{
				this.webHybrid = new WeakReference<YsWebView>(webHybrid);
				this.urlChecker = urlChecker;
				this.spinner = spinner;
				this.errorView = errorView;
				// Every new client starts with the error view hidden and the spinner shown.
				if (this.errorView != null)
					this.errorView.Visibility = ViewStates.Gone;
				if (this.spinner != null)
					this.spinner.Visibility = ViewStates.Visible;
			}

			public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
			{
				var result = base.ShouldOverrideUrlLoading(view, request);
				var owner = view as YsWebView;
				if (owner == null)
				    return result;

				string url = request.Url.ToString();

				// mail to
				if (url.StartsWith("mailto:"))
				{
					url = url.Replace("mailto:", "");
					var email = new Intent(Intent.ActionSend);
					email.SetType("application/octet-stream");
					email.PutExtra(Intent.ExtraEmail, new string[] { url.Split('?')[0] });
					view.Context.StartActivity(email);
					return true;
				}

				// True means this code handles the URL and the WebView does not load it. False
				// lets the load proceed and re-injects the bridge functions.
				if (this.urlChecker != null)
					result = this.urlChecker(url);
				if (this.urlChecker != null && !result)
					owner.InjectNativeFunctionScript();
				
				return result;
			}

			public override void OnPageStarted(WebView view, string url, Bitmap favicon)
			{
				base.OnPageStarted(view, url, favicon);
				if (this.spinner != null && this.spinner.Visibility != ViewStates.Visible)
					this.spinner.Visibility = ViewStates.Visible;
				if (this.errorView != null && this.errorView.Visibility != ViewStates.Gone)
					this.errorView.Visibility = ViewStates.Gone;
			}

			public override void OnReceivedSslError(WebView view, SslErrorHandler handler, SslError error)
			{
				// Any SSL error cancels the load.
				handler.Cancel();
			}

			public override void OnPageFinished(WebView view, string url)
			{
				base.OnPageFinished(view, url);
				var owner = view as YsWebView;
				// The finished page is a new document, so the bridge functions are injected again.
				if (owner != null)
					owner.InjectNativeFunctionScript();
				if (this.spinner != null)
				{
					this.spinner.Visibility = ViewStates.Gone;
				}
			}

			public override void OnReceivedError(WebView view, ClientError errorCode, string description, string failingUrl)
			{
			    trace.Log("error: " + errorCode.ToString() + " " + description + " " + failingUrl);
				base.OnReceivedError(view, errorCode, description, failingUrl);
				// Shows the error view; the spinner is left as it is until OnPageFinished.
				if (this.errorView != null)
				{
					this.errorView.Visibility = ViewStates.Visible;
				}
			}
		}
	}
}
