/*
 * Holds shared static state for image loading and the contract for image effects. It keeps one
 * HttpClient built on ModernHttpClient's native message handler, plus a converter from Task to F#
 * async. A static constructor refreshes Android resource ID values, and IImageEffect declares how
 * an effect draws a drawable onto a canvas.
 */
using System.Dynamic;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Drawing;
using System.Drawing.Drawing2D;


namespace ImageCallbacks
{
    internal static class HttpBridge
    {
        /// <summary>
        /// Turns a plain Task into an F# async computation that yields unit; it is assigned once in
        /// the static constructor.
        /// </summary>
        internal static readonly Microsoft.FSharp.Core.FSharpFunc<System.Threading.Tasks.Task, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> TaskToAsync;
        internal static readonly System.Net.Http.HttpClient Client;
        internal static int Counter;
        static HttpBridge()
        {
            TaskToAsync = (new Helpers.TaskToAsyncAdapter());
            Client = new System.Net.Http.HttpClient(new ModernHttpClient.NativeMessageHandler());
        }
    }
}

namespace PelriRia.MobileApp.AndroidCore
{
    internal static class ResourceDesigner
    {
        internal static int Initialized;
        static ResourceDesigner()
        {
            Android.Runtime.ResourceIdManager.UpdateIdValues();
            Android.Runtime.ResourceIdManager.UpdateIdValues();
            Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
    }
}

namespace PelriRia.MobileApp.AndroidCore
{
    public interface IImageEffect
    {
        /// <summary>
        /// Size here resolves to System.Drawing.Size through the using directives, not to an
        /// Android size type.
        /// </summary>
        void Draw(Android.Graphics.Drawables.Drawable drawable, Android.Graphics.Canvas canvas, Size size);

        bool MustDrawOriginal();
    }
}
