/*
 * Like the download worker but without an address: the constructor keeps the ImagesLoader, the
 * display, an optional callback and fp in same-named fields.
 */
namespace ImageCallbacks
{
  internal static partial class ImageCallbacks2 {
    internal sealed partial class LoadFileWorker {
      internal LoadFileWorker(PelriRia.MobileApp.AndroidCore.ImagesLoader @this, Extensions.IImageDisplay view, Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>> callback, System.String fp) {
        this.@this = @this;
        this.view = view;
        this.callback = callback;
        this.fp = fp;
      }
    }
  }
}
