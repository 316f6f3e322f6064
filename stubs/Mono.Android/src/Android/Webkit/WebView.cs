// Stand-in for Android.Webkit (Mono.Android): a WebView that records its loads, scripts, settings and JavaScript interfaces; no page runs.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Webkit
{
    public class WebView : ViewGroup
    {
        internal readonly List<string> loads = new List<string>();
        internal readonly List<string> scripts = new List<string>();
        internal readonly Dictionary<string, Java.Lang.Object> interfaces = new Dictionary<string, Java.Lang.Object>();

        public WebView(Context context) : base(context) { }

        public WebView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public WebView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }

        public WebView(Context context, IAttributeSet attrs, int defStyleAttr, bool privateBrowsing) : base(context, attrs) { }

        protected WebView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public WebSettings Settings { get; } = new WebSettings();

        /// <summary>The page last asked for; "javascript:" URLs run a script and leave it.</summary>
        public string Url { get; private set; }

        public WebViewClient WebViewClient { get; private set; }

        public WebChromeClient WebChromeClient { get; private set; }

        public void SetWebViewClient(WebViewClient client) => WebViewClient = client;

        public void SetWebChromeClient(WebChromeClient client) => WebChromeClient = client;

        /// <summary>
        /// The object is only recorded. No page runs, so it is never called from script.
        /// </summary>
        public void AddJavascriptInterface(Java.Lang.Object @object, string name) => interfaces[name] = @object;

        public virtual void LoadUrl(string url) => Load(url);

        /// <summary>
        /// The headers are dropped. Android sends them with the request.
        /// </summary>
        public virtual void LoadUrl(string url, IDictionary<string, string> additionalHttpHeaders) => Load(url);

        /// <summary>Recorded; the callback gets null, as for a script without result.</summary>
        public void EvaluateJavascript(string script, IValueCallback resultCallback)
        {
            scripts.Add(script);
            if (resultCallback != null)
                Post(() => resultCallback.OnReceiveValue(null));
        }

        /// <summary>
        /// Records the URL, then (on the UI thread) calls the client's OnPageStarted and OnPageFinished; offline, a web page
        /// not served by the phone itself (at localhost) gets OnReceivedError between them, as on a phone without network.
        /// </summary>
        void Load(string url)
        {
            if (url.StartsWith("javascript:"))
            {
                scripts.Add(url.Substring("javascript:".Length));
                return;
            }
            Url = url;
            loads.Add(url);
            var client = WebViewClient;
            Post(() =>
            {
                client?.OnPageStarted(this, url, null);
                if (!App.AndroidHost.Online && System.Uri.TryCreate(url, UriKind.Absolute, out var uri) && uri.Scheme.StartsWith("http") && uri.Host != "localhost")
                    client?.OnReceivedError(this, ClientError.HostLookup, "net::ERR_INTERNET_DISCONNECTED", url);
                client?.OnPageFinished(this, url);
            });
        }

        public void Reload()
        {
            if (Url != null)
                Load(Url);
        }

        /// <summary>
        /// This is empty here. Android clears the resource cache.
        /// </summary>
        public void ClearCache(bool includeDiskFiles) { }

        public void ClearHistory() { }

        /// <summary>
        /// This is empty, so the view stays usable afterwards. Android forbids any call on a
        /// destroyed WebView.
        /// </summary>
        public void Destroy() { }
    }

    public class WebSettings : Java.Lang.Object
    {
        internal WebSettings() { }

        public bool JavaScriptEnabled { get; set; }
        public bool LoadWithOverviewMode { get; set; }
        public bool UseWideViewPort { get; set; }
        public bool AllowFileAccess { get; set; } = true;
        /// <summary>
        /// Nothing in this stub reads this setting, so Load still reports the page as finished. On
        /// Android, true stops network loads.
        /// </summary>
        public bool BlockNetworkLoads { get; set; }
        public bool DomStorageEnabled { get; set; }
        public string DefaultTextEncodingName { get; set; } = "UTF-8";
    }

    public enum ClientError
    {
        Unknown = -1,
        HostLookup = -2,
        Connect = -6,
        Timeout = -8,
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;

        public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request) => ShouldOverrideUrlLoading(view, request.Url.ToString());

        public virtual void OnPageStarted(WebView view, string url, Bitmap favicon) { }

        public virtual void OnPageFinished(WebView view, string url) { }

        public virtual void OnReceivedError(WebView view, ClientError errorCode, string description, string failingUrl) { }

        public virtual void OnReceivedSslError(WebView view, SslErrorHandler handler, Net.Http.SslError error) => handler.Cancel();
    }

    public class WebChromeClient : Java.Lang.Object { }

    public interface IWebResourceRequest : IJavaObject
    {
        Net.Uri Url { get; }
    }

    public interface IValueCallback : IJavaObject
    {
        void OnReceiveValue(Java.Lang.Object value);
    }

    public class SslErrorHandler : Java.Lang.Object
    {
        public void Cancel() { }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class JavascriptInterfaceAttribute : Attribute { }
}

namespace Android.Net.Http
{
    public class SslError : Java.Lang.Object { }
}
