// Stand-in for Xamarin.Forms.Platform.Android's Forms class and ExportRendererAttribute: Forms started on the Android stand-in.
using System;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static bool IsInitialized { get; private set; }

        internal static Context Context { get; private set; }

        /// <summary>Flags of features still in test (e.g. "Expander_Experimental"); set before Init.</summary>
        public static void SetFlags(params string[] flags)
        {
            Device.SetFlags(flags);
        }

        /// <summary>
        /// Gives Forms its platform: runtime platform "Android", the device's UI thread as main thread,
        /// a phone idiom; then registers the exported renderers and the DependencyService
        /// implementations of the loaded assemblies.
        /// </summary>
        public static void Init(Context activity, Bundle bundle)
        {
            Context = activity;
            if (IsInitialized)
                return;
            Device.PlatformServices = new AndroidPlatformServices();
            Device.SetIdiom(TargetIdiom.Phone);
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
            IsInitialized = true;
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        /// <param name="handler">The Forms view type.</param>
        /// <param name="target">Its renderer type.</param>
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
        }
    }
}
