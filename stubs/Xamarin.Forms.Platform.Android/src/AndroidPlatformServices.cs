// Stand-in for Xamarin.Forms.Platform.Android's platform services: what Forms asks of the platform, on the Android stand-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    internal sealed class AndroidPlatformServices : IPlatformServices
    {
        static readonly HttpClient http = new HttpClient();

        public string RuntimePlatform => Device.Android;

        /// <summary>The main thread of Forms is the device's UI thread.</summary>
        public bool IsInvokeRequired => !AndroidHost.IsUiThread;

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => new Handler().Post(action);

        public Ticker CreateTicker() => new UiThreadTicker();

        /// <summary>
        /// The app's assemblies. A phone loads them all when the app starts; here the assemblies that
        /// the loaded ones reference are loaded first, so that Forms finds every exported renderer and
        /// DependencyService implementation (Xamarin.Forms.Xaml's included).
        /// </summary>
        public Assembly[] GetAssemblies()
        {
            var seen = new HashSet<string>();
            var pending = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            while (pending.Count > 0)
                foreach (var reference in pending.Dequeue().GetReferencedAssemblies())
                    if (seen.Add(reference.FullName))
                        try { pending.Enqueue(Assembly.Load(reference)); }
                        catch (IOException) { }
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            var hash = MD5.HashData(Encoding.UTF8.GetBytes(input));
            return Convert.ToHexString(hash).ToLowerInvariant();
        }

        /// <summary>Android's text sizes, in dp.</summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
        {
            NamedSize.Micro => 10,
            NamedSize.Small => 14,
            NamedSize.Medium => 17,
            NamedSize.Large => 22,
            NamedSize.Body => 16,
            NamedSize.Header => 96,
            NamedSize.Title => 24,
            NamedSize.Subtitle => 16,
            NamedSize.Caption => 12,
            _ => 14,
        };

        public Color GetNamedColor(string name) => Color.Default;

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => http.GetStreamAsync(uri, cancellationToken);

        /// <summary>The app's own store (Forms keeps its image cache there): a folder under the app's files.</summary>
        public IIsolatedStorageFile GetUserStoreForApplication() => new UserStore(Path.Combine(global::Android.App.Application.Context.FilesDir.AbsolutePath, ".isolated-storage"));

        /// <summary>Opens the address in the browser, as a view intent.</summary>
        public void OpenUriAction(Uri uri)
        {
            var intent = new Intent(Intent.ActionView, global::Android.Net.Uri.Parse(uri.ToString()));
            (Forms.Context ?? global::Android.App.Application.Context).StartActivity(intent);
        }

        /// <summary>Repeats on the UI thread while the callback returns true.</summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => BeginInvokeOnMainThread(() =>
            {
                if (!callback())
                    timer.Dispose();
            }), null, interval, interval);
        }

        public void QuitApplication() => (Forms.Context as Activity)?.FinishAffinity();

        /// <summary>No native views measure themselves here.</summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();

        sealed class UserStore : IIsolatedStorageFile
        {
            readonly string root;

            public UserStore(string root)
            {
                this.root = root;
                Directory.CreateDirectory(root);
            }

            string Full(string path) => Path.Combine(root, path);

            public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));

            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));

            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));

            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
        }

        /// <summary>Animation frames every 16 ms on the UI thread while animations run.</summary>
        sealed class UiThreadTicker : Ticker
        {
            Timer timer;

            protected override void EnableTimer()
            {
                timer = new Timer(_ => new Handler().Post(() => SendSignals()), null, 16, 16);
            }

            protected override void DisableTimer()
            {
                timer?.Dispose();
                timer = null;
            }
        }
    }
}
