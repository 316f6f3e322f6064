/*
 * Hosts an EPUB reader inside an Android layout, where a WebView shows pages from a local HTTP
 * server while the native side opens the book and passes progress, notices and close requests back
 * to the host through assignable callbacks. The host sets EpubsFolder, EpubName and Password
 * first, then calls Init to build the WebView and parse the book, then StartEpubServer to start
 * the server and point the WebView at its reader page. Progress reports reach DisplayProgress,
 * which records the current spine index and raises OnPageChanged. Destroy tears the WebView down.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using EpubDotNet.Core.Droid;
using EpubDotNet.Core.Data;
using EpubDotNet.Core.Routes.Server;
using EpubDotNet.Core.Services;
using EpubSharp;
using EpubSharp.Format;
using TinyRestStandard.Http;
using TinyRestStandard.TinyRestServer;
using Uri = System.Uri;
using View = Android.Views.View;
using WebView = Android.Webkit.WebView;
using WordCountService = EpubDotNet.Core.Services.WordCountService;

namespace EpubDotNet.Core.Droid
{
	public class OnPageChangedArg{
		 public EpubViewer Viewer { get; set; }
		 public ReadingState State { get; set; }
	}

	/// <summary>
	/// Passes close and notify requests from the reader to host callbacks; menu open and close only
	/// write to the console.
	/// </summary>
	public class UIInteraction : IUiInteraction
	{
		private readonly Action _onBackClicked;
		private readonly Action<string> _onNotify;

		public UIInteraction(Action OnBackClicked, Action<string> OnNotify){
			_onBackClicked = OnBackClicked;
			_onNotify = OnNotify;
		}

		public void CloseBook()
		{
			_onBackClicked?.Invoke();
			Console.WriteLine("book closed");
		}

		public void Notify(string P_0)
		{
			_onNotify?.Invoke(P_0);
		}

		public void OnMenuClosed()
		{
			Console.WriteLine("menu closed");
		}

		public void OnMenuOpened()
		{
			Console.WriteLine("menu opened");
		}
	}

	/// <summary>
	/// The Java class name lets Android layouts refer to this managed view.
	/// </summary>
	[Android.Runtime.Register("EpubDotNet.Core.Droid.EpubViewer")]
    public class EpubViewer : RelativeLayout
    {
	    public delegate void VarSetEventRef(Tuple<string, string> tuple);

		/// <summary>
		/// Created only in StartEpubServer, so EvaluateJavascript fails until that has run.
		/// </summary>
		private DroidReaderView reader;
	    private WebView webview;

		public string EpubName;
		public string Password;
		public string EpubsFolder;
		public Action<OnPageChangedArg> OnPageChanged;
		public Action<string> OnReaderLoaded;
		public Action OnTap;
	    public Action<string> OnNotify;
	    public Action OnBackClicked;
		
	    public ReadingProgressService ProgressService;
	    public IEpubBookmarkService EpubBookmarkService;
	    public EpubBook Parser;
	    public string Title;
		public System.Collections.Generic.IList<OpfSpineItemRef> AllSpines;
         
        /// <summary>
        /// Index into AllSpines, reset to 0 by Init and then taken from each progress report.
        /// </summary>
        private int currentSpineIndex;

        public System.Collections.Generic.ICollection<TocLink> Toc;

	    protected EpubViewer(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
	    {
		    
	    }

	    public EpubViewer(Context context): base(context)
	    {
		    
	    }
	    public EpubViewer(Context context, Android.Util.IAttributeSet attrs): base(context, attrs)
	    {
		    
	    }
	    public EpubViewer(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr): base(context, attrs, defStyleAttr)
	    {
		    
	    }
	    public EpubViewer(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr, int defStyleRes): base(context, attrs, defStyleAttr, defStyleRes)
	    {
		    
	    }

	    /// <summary>
	    /// Needs EpubsFolder, EpubName and Password set beforehand, because the book path and
	    /// password come from them.
	    /// </summary>
	    public void Init(Context context)
        {
	        LinearLayout.LayoutParams layoutParameters = new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent); 
	        webview = new WebView(context);
	        // The spinner sits inside the WebView and is hidden by the page-finished callback
	        // below.
	        View spinner = UIHelpers.CreateProgressLayout(context as Android.App.Activity);
			spinner.Visibility = ViewStates.Visible;
			if(spinner.Parent == null){
				webview.AddView(spinner);
            }
	        // AppWebClient calls this after every finished page load, so OnReaderLoaded can fire
	        // more than once.
	        Action<string> setWebClient = s =>
	        {
				spinner.Visibility = ViewStates.Gone;
				if (OnReaderLoaded != null)
		        {
			        OnReaderLoaded(s);
		        }
	        };
	        LayoutParameters = layoutParameters;
            webview.SetWebViewClient(new AppWebClient(setWebClient));
            webview.Settings.JavaScriptEnabled = true;
            webview.Settings.LoadWithOverviewMode = true;
            webview.Settings.UseWideViewPort = true;
            webview.Settings.AllowFileAccess = true;
            webview.Settings.BlockNetworkLoads = false;
            webview.Settings.DomStorageEnabled = true;
            webview.Settings.DefaultTextEncodingName = "utf-8";
            webview.SetPadding(0, 0, 0, 0);
            AddView(webview);
            currentSpineIndex = 0;
            // An empty password is passed as null.
            var password = string.IsNullOrEmpty(Password) ? null : Password;
            string path = EpubDotNet.Core.Helpers.Helpers.op_DivideGreater(EpubsFolder, EpubName + ".epub");
			// The file is parsed here before the cache lookup, so it is read even when the cache
			// already has an entry for this path and password.
			var parser = EpubReader.Read(path, password, false);
		    Parser = CacheProvider.EpubParserCache.GetOrCreate(new EpubParserCacheKey(path, password), () => parser);
            Toc = Parser.GetTocLinks();
            Title = Parser.Title;
			AllSpines = Parser.AllSpines();
		}

        /// <summary>
        /// Sizes the WebView to the full display size in pixels and sets the server's maximum
        /// screen width to 500.
        /// </summary>
        public void FitToScreen()
        {
            // Context must be an Activity; otherwise the cast yields null and this line throws.
            Display display = (Context as Android.App.Activity).WindowManager.DefaultDisplay;
			Android.Graphics.Point displayPoint = new Android.Graphics.Point();
			display.GetSize(displayPoint);
			int displayWidth = displayPoint.X;
			int displayHeight = displayPoint.Y;
			RelativeLayout.LayoutParams layoutParameters = new RelativeLayout.LayoutParams(displayWidth, displayHeight);
			webview.LayoutParameters = layoutParameters;
            Server.maxScreenWidth = 500;
		}

	    public void LoadParser()
	    {
		    
	    }

	    /// <summary>
	    /// Throws if the spine index from a progress report is outside AllSpines.
	    /// </summary>
	    public OpfSpineItemRef CurrentSpine()
	    {
		    return AllSpines[currentSpineIndex];
	    }

	    public void IsTocLinkSelected(TocLink link)
	    {
		    var spine = CurrentSpine();
		    spine.Id = link.IdHref;
	    }

		public void StopEpubServer()
        {
	        Server.stop();
        }

		public void DisplayProgress(ReadingState arg)
		{
			// DisplayProgress is the callback given to ReadingProgressService, so the spine index
			// follows the service's reports.
			currentSpineIndex = arg.SpineIndex;
			if (OnPageChanged != null)
			{
				OnPageChanged(new OnPageChangedArg { Viewer = this, State = arg });
			}
		}

		public void StartEpubServer(int productId, UserSettings userSettings)
		{
			// changeSpine reads setReportsUrl at the moment it is called, so the first call posts
			// FitToScreen and the second posts the reader URL load.
			Action setReportsUrl = null;
			var changeSpine = new Action(() =>
			{
				Post(setReportsUrl);
			});
			Server.EpubsFolder = EpubsFolder;
			Server.setPassword(EpubName, Password);

			UIInteraction uiInteraction = new UIInteraction(this.OnBackClicked, this.OnNotify);
			var wordCountService = new WordCountService(new InFileWordCountCache(Server.EpubsFolder));
			ProgressService = new ReadingProgressService(DisplayProgress, wordCountService);
			// Wraps the WebView built by Init, so Init must run before this method.
			reader = new DroidReaderView(webview, ProgressService, this, wordCountService, uiInteraction, EpubBookmarkService);
			setReportsUrl = () =>
			{
				FitToScreen();
			};
			changeSpine();
			var port = startServer(8009, 1, uiInteraction, wordCountService);
			if (port != null)
			{
				// The book name is escaped, but the settings query string is added unescaped right
				// after it.
				string url = $"http://localhost:{port}/reader.html?epub={Uri.EscapeDataString(EpubName)}{userSettings.getQueryString}&productId={productId}";
				var loadReaderUrl = new Action(() =>
				{
					// Skipping the load when this URL is already shown stops an attach to a window
					// from reloading the page.
					if (webview.Url != url)
					{
						webview.LoadUrl(url);
					}
					FitToScreen();
				});
				setReportsUrl = () =>
				{
					loadReaderUrl();
				};
				changeSpine();
				// On each attach to a window, the view is refitted and the reader page is loaded
				// if it is not already shown.
				webview.ViewAttachedToWindow += (sender, eventArgs) =>
				{
					loadReaderUrl();
				};
			}
			else
			{
				throw new Exception("Cannot start epub server");
			}
		}

		public void EvaluateJavascript(string js)
		{
			reader.EvaluateJavascript(js);
		}

		/// <summary>
		/// Shows the reading percent, as the native side computed it, in the page's progress line.
		/// </summary>
		public void UpdatePercentProgress(decimal percent)
		{
			// The invariant culture keeps a dot as the decimal mark, e.g. 42.5 rather than 42,5.
			EvaluateJavascript($"updatePercentProgress({percent.ToString(System.Globalization.CultureInfo.InvariantCulture)})");
		}

		/// <summary>
		/// Builds the same path and password as Init; ProgressService exists only after
		/// StartEpubServer.
		/// </summary>
		public void Goto(float position)
		{
			string epubPath = EpubDotNet.Core.Helpers.Helpers.op_DivideGreater(EpubsFolder, EpubName + ".epub");
            var password = string.IsNullOrEmpty(Password) ? null : Password;
			ProgressService.Goto(epubPath, password, position);
		}

		/// <summary>
		/// Removes every child of the parent, not only this view, then frees the WebView while its
		/// Java peer still exists.
		/// </summary>
		public void Destroy()
		{
			if (Parent is ViewGroup parentViewGroup)
			{
				parentViewGroup.RemoveAllViews();
            }
			if (webview.Handle != IntPtr.Zero)
			{
				webview.ClearHistory();
				webview.Destroy();
				webview.Dispose();
			}
		}

		/// <summary>
		/// Ports tried are 8009, 9009, 11009, 14009 and so on, each retry adding increment × 1000
		/// and raising increment by one, for up to 15 attempts before the last error is rethrown.
		/// </summary>
		private int? startServer(int port, int increment, IUiInteraction uiInteraction, WordCountService wordCountService)
		{
			try
			{
				ConsoleLogger logger = new ConsoleLogger();
				HttpEpubServer.Run(port, ProgressService, wordCountService, ProgressService, uiInteraction, EpubBookmarkService, logger);
				return port;
			}
			catch (Exception)
			{
				if (increment < 15)
				{
					return startServer(port + (increment * 1000), ++increment, uiInteraction, wordCountService);
				}
				throw;
			}
		}
    }
}
