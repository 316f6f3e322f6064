using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross;
using PelriRia.MobileApp.Business.Tracking.Services;
using PelriRia.MobileApp.Services;
using PelriRia.Tests.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PelriRia.Tests.Forms
{
    /// <summary>
    /// What the Forms pages need around them in a test: Device.PlatformServices as on Android (the
    /// main thread is the caller's; the one before comes back at the end), view models made with
    /// fake services, and the texts the pages show.
    /// </summary>
    public sealed class FormsHost : IDisposable
    {
        readonly IPlatformServices previous;

        public FormsHost()
        {
            try { previous = Device.PlatformServices; } catch (InvalidOperationException) { }
            Device.PlatformServices = new AndroidLikePlatform();
            Mvx.IoCProvider.RegisterSingleton(Fake.Of<ILocalizationService>());
            Mvx.IoCProvider.RegisterSingleton(Fake.Of<IMobileAppTracker>());
        }

        public void Dispose() => Device.PlatformServices = previous;

        /// <summary>The view model with a fake for every service its constructor takes.</summary>
        public static T ViewModel<T>()
        {
            var constructor = typeof(T).GetConstructors().Single();
            var fakeOf = typeof(Fake).GetMethod(nameof(Fake.Of));
            var services = constructor.GetParameters()
                .Select(p => fakeOf.MakeGenericMethod(p.ParameterType).Invoke(null, new object[] { null }))
                .ToArray();
            return (T)constructor.Invoke(services);
        }

        public static IEnumerable<Element> Tree(Element element) =>
            new[] { element }.Concat(((IElementController)element).LogicalChildren.SelectMany(Tree));

        /// <summary>The texts of the visible labels (and of their spans) under an element.</summary>
        public static List<string> ShownTexts(Element element) =>
            Tree(element).OfType<Label>().Where(IsShown)
                .SelectMany(label => label.FormattedText?.Spans.Select(span => span.Text) ?? new[] { label.Text })
                .ToList();

        static bool IsShown(Element element) =>
            element == null || (!(element is VisualElement visual) || visual.IsVisible) && IsShown(element.Parent);

        sealed class AndroidLikePlatform : IPlatformServices
        {
            public bool IsInvokeRequired => false;
            public OSAppTheme RequestedTheme => OSAppTheme.Light;
            public string RuntimePlatform => Device.Android;
            public void BeginInvokeOnMainThread(Action action) => action();
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
            public Color GetNamedColor(string name) => Color.Default;
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(Size.Zero);
            public string GetHash(string input) => input;
            public string GetMD5Hash(string input) => input;
            public Ticker CreateTicker() => throw new NotSupportedException();
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
            public void OpenUriAction(Uri uri) => throw new NotSupportedException();
            public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
            public void QuitApplication() => throw new NotSupportedException();
        }
    }
}
