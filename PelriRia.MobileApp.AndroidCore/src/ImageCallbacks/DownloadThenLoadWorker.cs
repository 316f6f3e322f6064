/*
 * The constructor copies the owning ImagesLoader, the target display, an optional callback, the
 * address url and fp into same-named fields for the worker's later use.
 */
namespace ImageCallbacks
{
  internal static partial class ImageCallbacks2 {
    internal sealed partial class DownloadThenLoadWorker {
      internal DownloadThenLoadWorker(PelriRia.MobileApp.AndroidCore.ImagesLoader @this, Extensions.IImageDisplay view, Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>> callback, System.Uri url, System.String fp) {
        this.@this = @this;
        this.view = view;
        this.callback = callback;
        this.url = url;
        this.fp = fp;
      }
    }
  }
}
