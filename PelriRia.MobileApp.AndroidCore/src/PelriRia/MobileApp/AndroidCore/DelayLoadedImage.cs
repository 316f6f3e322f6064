/*
 * Loads pictures from file, http and https URIs into image displays, caching downloads on disk,
 * and shows them in a layout whose grey progress placeholder covers the image until loading ends.
 * DelayLoadedImage.SetUrl shows the placeholder and calls ImagesService.Current.LoadImage, which
 * builds an ImagesLoader over a shared static task queue. DisplayAsync picks a path by scheme.
 * loadImgUrl keys the view by its cache path and queues a worker that downloads if needed, and
 * loadImgFile checks that key, decodes the file and posts the drawable and then the callback to
 * the UI thread. Two exception types compare by type and payload.
 */
using System;
using PelriRia.MobileApp.AndroidCore;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Drawing = System.Drawing;

namespace PelriRia.MobileApp.AndroidCore
{
  /// <summary>
  /// Exception holding one object payload, read through Data0. Equality and hashing look only at
  /// the exception type and the payload, so the message, stack trace and inner exception play no
  /// part.
  /// </summary>
  [System.Serializable]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Exception)]
  public class ReturnException016ffeeeb21e482b902e102597b4d74c : System.Exception, System.Collections.IStructuralEquatable
  {
    /// <summary>
    /// Set only by the one-argument constructor; the other constructors leave it null.
    /// </summary>
    internal object payload;
    public ReturnException016ffeeeb21e482b902e102597b4d74c(System.Object data0) { payload = data0; }
    public ReturnException016ffeeeb21e482b902e102597b4d74c() { }
    protected ReturnException016ffeeeb21e482b902e102597b4d74c(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base (info, context) { }
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public System.Object Data0 { get { return payload; } }
    /// <summary>
    /// The hash starts at 0, so the shifted terms add nothing and the result is the constant plus
    /// the payload's hash under comp. For a payload hashing to 5 the result is -1640531527 + 5 =
    /// -1640531522.
    /// </summary>
    public virtual int GetHashCode(System.Collections.IEqualityComparer comp) { 
      if (((object)this) == null) {
        return 0;
      }
      int hash = 0;
      hash = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.Object>( comp, ((PelriRia.MobileApp.AndroidCore.ReturnException016ffeeeb21e482b902e102597b4d74c)this).Data0) + ((hash << 6) + (hash >> 2)));
      return hash;
    }
    /// <summary>
    /// Hashes the payload with the library's generic equality comparer.
    /// </summary>
    public override int GetHashCode() { return (( this ).GetHashCode((Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer) )); }
    /// <summary>
    /// Anything that is not an exception, including null, gives false. An exception of another type
    /// also gives false, and otherwise the two payloads are compared with comp.
    /// </summary>
    public virtual bool Equals(System.Object obj, System.Collections.IEqualityComparer comp) {
      if (((object)this) == null) {
        return obj == null;
      }
      var other = obj as System.Exception;
      if ((object)other != null) {
        if (!Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<PelriRia.MobileApp.AndroidCore.ReturnException016ffeeeb21e482b902e102597b4d74c>((object) other))
          return false;
        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<System.Object>(comp, ((PelriRia.MobileApp.AndroidCore.ReturnException016ffeeeb21e482b902e102597b4d74c)this).Data0, ((PelriRia.MobileApp.AndroidCore.ReturnException016ffeeeb21e482b902e102597b4d74c) other).Data0);
      }
      return false;
    }
    /// <summary>
    /// Typed overload used by Equals(object). Null and other exception types give false, and two
    /// instances of this type are equal when their payloads are equal under the library's generic
    /// equality.
    /// </summary>
    public bool Equals(System.Exception obj) {
    if (((object)this) == null) {
      return (object)obj == null;
    } else {
      if ((object)obj != null) {
        if (!Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<PelriRia.MobileApp.AndroidCore.ReturnException016ffeeeb21e482b902e102597b4d74c>((object) obj))
          return false; else return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<System.Object>(((PelriRia.MobileApp.AndroidCore.ReturnException016ffeeeb21e482b902e102597b4d74c)this).Data0, ((PelriRia.MobileApp.AndroidCore.ReturnException016ffeeeb21e482b902e102597b4d74c) obj).Data0);
      } else return false;
    }
    }
    /// <summary>
    /// Non-exception objects and null give false; exceptions go on to the typed overload.
    /// </summary>
    public override bool Equals(System.Object obj) { 
      {
        var a = obj as System.Exception;
        if (a != null) {
        return ( this ).Equals(a);
      }
      else
        return false;
      }
     }
  }

  /// <summary>
  /// Exception with no payload, so any two instances are equal and all share one hash code.
  /// </summary>
  [System.Serializable]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Exception)]
  public class ReturnNoneException016ffeeeb21e482b902e102597b4d74c : System.Exception, System.Collections.IStructuralEquatable
  {
    public ReturnNoneException016ffeeeb21e482b902e102597b4d74c() { }
    protected ReturnNoneException016ffeeeb21e482b902e102597b4d74c(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base (info, context) { }
    /// <summary>
    /// The hash is always 0, which agrees with Equals treating every instance of this type as
    /// equal.
    /// </summary>
    public virtual int GetHashCode(System.Collections.IEqualityComparer comp) {
      return 0;
    }
    public override int GetHashCode() { return (( this ).GetHashCode((Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer) )); }
    /// <summary>
    /// Only the type is checked: null and non-exceptions give false, and any instance of this type
    /// gives true. comp is not used.
    /// </summary>
    public virtual bool Equals(System.Object obj, System.Collections.IEqualityComparer comp) {
      if (((object)this) == null) {
        return obj == null;
      }
      var other = obj as System.Exception;
      if ((object)other != null) {
        return Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<PelriRia.MobileApp.AndroidCore.ReturnNoneException016ffeeeb21e482b902e102597b4d74c>((object) other);
      }
      return false;
    }
    /// <summary>
    /// Same rule as the comparer overload: true for any instance of this type, false for null or
    /// another exception type.
    /// </summary>
    public bool Equals(System.Exception obj) {
      if (((object)this) == null) {
        return (object)obj == null;
      }
      if ((object)obj != null) {
        return Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<PelriRia.MobileApp.AndroidCore.ReturnNoneException016ffeeeb21e482b902e102597b4d74c>((object) obj);
      }
      return false;
    }
    /// <summary>
    /// Non-exceptions and null give false without calling the typed overload.
    /// </summary>
    public override bool Equals(System.Object obj) {
      var a = obj as System.Exception;
      if (a != null) {
        return ( this ).Equals(a);
      }
      else
        return false;
    }
  }

  /// <summary>
  /// The static constructor sets ResourceDesigner.Initialized to 0 and reads it back, so the first
  /// use of this type also touches ResourceDesigner's static state. Resource_Attribute and
  /// Resource_String do the same.
  /// </summary>
  [System.Serializable]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
  public class Resource
  {
    
    static Resource() {
      ResourceDesigner.Initialized = 0;
      var initialized = ResourceDesigner.Initialized;
    }

  }

  [System.Serializable]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
  public class Resource_Attribute
  {
    
    static Resource_Attribute() {
      ResourceDesigner.Initialized = 0;
      var initialized = ResourceDesigner.Initialized;
    }

  }

  [System.Serializable]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
  public class Resource_String
  {
    /// <summary>
    /// Backing field for library_name; it holds 0 until the property is set.
    /// </summary>
    [Microsoft.FSharp.Core.DefaultValue(false)]
    internal static int libraryName;
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    internal static int library_name {
      get { return libraryName; }
      set {libraryName = value; }
    }
    static Resource_String() {
      ResourceDesigner.Initialized = 0;
      var initialized = ResourceDesigner.Initialized;
    }
  }
}

namespace ImageCallbacks
{
  internal static partial class ImageCallbacks2 {
    /// <summary>
    /// Written and read by ImagesService's static constructor, which makes the static constructor
    /// below run before ImagesService's static fields are first used.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static int InitializedFlag;
    /// <summary>
    /// Sets ImagesService's statics in order: instance to none, initState to 1, queue to none,
    /// initState to 2. Current checks for at least 1 before reading instance and at least 2 before
    /// reading queue, and Init and LoadImage check for 2. Each read therefore fails through
    /// FailStaticInit if the matching step has not run.
    /// </summary>
    static ImageCallbacks2() {
      PelriRia.MobileApp.AndroidCore.ImagesService.instance = null;
      global::PelriRia.MobileApp.AndroidCore.ImagesService.initState = 1;
      PelriRia.MobileApp.AndroidCore.ImagesService.queue = null;
      global::PelriRia.MobileApp.AndroidCore.ImagesService.initState = 2;
    }

    // Closures
    [System.Serializable]
    internal sealed class FailWithMessageFunc : Microsoft.FSharp.Core.FSharpFunc<System.String, Microsoft.FSharp.Core.FSharpFunc<System.String, Microsoft.FSharp.Core.Unit>> {
      [System.Diagnostics.DebuggerNonUserCode]
      internal FailWithMessageFunc() { }

      /// <summary>
      /// FailWith throws at once with the given text as the message, so no function is returned and
      /// the second Invoke in DisplayAsync is never reached.
      /// </summary>
      public override Microsoft.FSharp.Core.FSharpFunc<System.String, Microsoft.FSharp.Core.Unit> Invoke(System.String message) {
        return Microsoft.FSharp.Core.Operators.FailWith<Microsoft.FSharp.Core.FSharpFunc<System.String, Microsoft.FSharp.Core.Unit>>(message);
      }
    }

    /// <summary>
    /// Closure posted to the UI thread by loadImgFile. It keeps the view and the drawable decoded
    /// on the loading thread until it runs.
    /// </summary>
    [System.Serializable]
    internal sealed class SetDrawableCallback : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> {
      public Extensions.IImageDisplay view;
      public Android.Graphics.Drawables.Drawable drawble;
      [System.Diagnostics.DebuggerNonUserCode]
      internal SetDrawableCallback(Extensions.IImageDisplay view, Android.Graphics.Drawables.Drawable drawble) {
        this.view = view;
        this.drawble = drawble;
      }

      /// <summary>
      /// Hands the drawable to the display, which for DelayLoadedImage sets it on the inner image
      /// view. The null return is the unit value.
      /// </summary>
      public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit _arg1) {
        view.SetImageDrawable(drawble);
        return (Microsoft.FSharp.Core.Unit) null;
      }
    }

    [System.Serializable]
    internal sealed partial class LoadFileWorker : Microsoft.FSharp.Core.FSharpFunc<PelriRia.MobileApp.AndroidCore.Threading.WorkerInfo, Microsoft.FSharp.Core.Unit> {
      /// <summary>
      /// The loader whose loadImgFile this job calls; the WorkerInfo argument is not used.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public PelriRia.MobileApp.AndroidCore.ImagesLoader @this;
      public Extensions.IImageDisplay view;
      public Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>> callback;
      public System.String fp;
      /// <summary>
      /// Runs on a queue worker, so the key check inside loadImgFile happens when the job starts,
      /// not when it was queued. A job whose view was given another URL meanwhile shows nothing.
      /// </summary>
      public override Microsoft.FSharp.Core.Unit Invoke(PelriRia.MobileApp.AndroidCore.Threading.WorkerInfo w) {
        this.@this.loadImgFile(view, callback, fp);
        return (Microsoft.FSharp.Core.Unit) null;
      }
    }

    [System.Serializable]
    internal sealed partial class DownloadThenLoadWorker : Microsoft.FSharp.Core.FSharpFunc<PelriRia.MobileApp.AndroidCore.Threading.WorkerInfo, Microsoft.FSharp.Core.Unit> {
      /// <summary>
      /// Same fields as LoadFileWorker, plus the URL that is downloaded into fp.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public PelriRia.MobileApp.AndroidCore.ImagesLoader @this;
      public Extensions.IImageDisplay view;
      public Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>> callback;
      public System.Uri url;
      public System.String fp;
      public override Microsoft.FSharp.Core.Unit Invoke(PelriRia.MobileApp.AndroidCore.Threading.WorkerInfo w) {
        // Building the async value does not start the download; it starts in RunSynchronously
        // below.
        Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> func = Helpers.download(url, fp);
        // The download runs to completion on the worker thread before loadImgFile reads the file,
        // so loading always sees the finished file. An exception thrown by the download leaves
        // this job before the picture or callback is handled.
        Microsoft.FSharp.Control.FSharpAsync.RunSynchronously<Microsoft.FSharp.Core.Unit>(func, (Microsoft.FSharp.Core.FSharpOption<System.Int32>) null, (Microsoft.FSharp.Core.FSharpOption<System.Threading.CancellationToken>) null);
        this.@this.loadImgFile(view, callback, fp);
        return (Microsoft.FSharp.Core.Unit) null;
      }
    }

    /// <summary>
    /// Callback that SetUrl passes to LoadImage. loadImgFile posts it to the UI thread after the
    /// drawable, so the placeholder hides once the picture has been set.
    /// </summary>
    [System.Serializable]
    internal sealed class HideProgressCallback : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> {
      public PelriRia.MobileApp.AndroidCore.DelayLoadedImage x;
      [System.Diagnostics.DebuggerNonUserCode]
      internal HideProgressCallback(PelriRia.MobileApp.AndroidCore.DelayLoadedImage x) {
        this.x = x;
      }

      /// <summary>
      /// Invisible hides the placeholder without removing it, so a later SetUrl can show it again
      /// by making it Visible.
      /// </summary>
      public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit _arg2) {
        ((View) x.progressContainer).Visibility = ViewStates.Invisible;
        var afterLoadOption = x.afterLoad;
        var imageViewOption = x.imageView;
        // The after-load action runs only when both it and the image view exist, and it gets the
        // inner ImageView, not this layout.
        if (afterLoadOption != null) {
          var afterLoadValue = afterLoadOption;
          if (imageViewOption != null) {
            var imageViewValue = imageViewOption;
            var b = imageViewValue.Value;
            var action = afterLoadValue.Value;
            // ImageViewWithEffect derives from ImageView, so this cast always succeeds.
            action.Invoke((ImageView) b);
            return (Microsoft.FSharp.Core.Unit) null;
          }
        }
        return (Microsoft.FSharp.Core.Unit) null;
      }
    }
  }

}


namespace PelriRia.MobileApp.AndroidCore
{
  [System.Serializable]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
  public partial class ImagesLoader
  {
    /// <summary>
    /// Shared queue from ImagesService; every job this loader makes is added to it with
    /// op_PlusGreater.
    /// </summary>
    internal Threading.TasksQueue tasksQueue;
    /// <summary>
    /// The images directory that LoadImage passes in.
    /// </summary>
    internal System.String cachePath;

    /// <summary>
    /// The callback is an option where null means none. A file URI loads at once on the calling
    /// thread, http and https are queued, and any other scheme throws.
    /// </summary>
    public void DisplayAsync(Extensions.IImageDisplay view, System.Uri url, [Microsoft.FSharp.Core.OptionalArgument] Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>> callback) {
      ImagesLoader loader = this;
      var scheme = url.Scheme;
      if (string.Equals(scheme, "file")) {
        // A file URI is passed as its local path, and the view key is set to that path first. Here
        // loadImgFile runs at once on the calling thread, and it only shows the picture if the view
        // key still equals that path.
        var localPath = url.LocalPath;
        view.Key = localPath;
        loadImgFile(view, callback, localPath);
        return;
      }
      else {
        // For http and https this method returns as soon as the job is queued; the picture arrives
        // later.
        if (string.Equals(scheme, "https") || string.Equals(scheme, "http")) {
          loader.loadImgUrl(view, callback, url);
          return;
        }
        ((global::ImageCallbacks.ImageCallbacks2.FailWithMessageFunc) new global::ImageCallbacks.ImageCallbacks2.FailWithMessageFunc()).Invoke("Scheme %s not implemented").Invoke(scheme);
        return;
      }
    }

    /// <summary>
    /// Runs on the caller's thread for file URIs and on a queue worker for URLs.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 2, 1 })]
    internal void loadImgFile(Extensions.IImageDisplay view, Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>> callback, System.String path) {
      // A job whose view key no longer equals this path is dropped without showing anything or
      // running the callback, so a recycled view that was given a newer URL never gets the older
      // picture. The key is set by loadImgUrl before the job is queued, so it must keep matching
      // the cache path for the load to finish.
      if (string.Equals(view.Key, path)) {
        // The old image is released before the new file is decoded, so the view stays empty while
        // decoding happens.
        Extensions.freeImageDisplay(view);
        // When the file is missing or empty, nothing is shown and the callback never runs, so the
        // grey progress placeholder stays visible.
        if (Helpers.existsAndNotEmpty(path)) {
          // Decoding happens on the thread running this method, which for queued jobs keeps it off
          // the UI thread.
          Android.Graphics.Drawables.Drawable a = Android.Graphics.Drawables.Drawable.CreateFromPath(path);
          // Setting the drawable is posted to the UI thread, since this method can run on a queue
          // worker. The callback is posted after it, so it runs once the picture has been set.
          Helpers.runOnUi((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>) new global::ImageCallbacks.ImageCallbacks2.SetDrawableCallback(view, a));
          // The callback is posted only when one was given; with none, only the drawable is set.
          if (callback != null) {
          var callbackNotNull = callback;
          var callbackValue = callbackNotNull.Value;
          Helpers.runOnUi(callbackValue);
          return;
        }
        return;
      }
        else {
          return;
        }
      }
      else {
        return;
      }
    }

    /// <summary>
    /// Reads no file itself. It only derives the cache path, sets the key and queues one job, so it
    /// returns quickly on the calling thread.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 2, 1 })]
    internal void loadImgUrl(Extensions.IImageDisplay view, Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>> callback, System.Uri url) {
      // MD5 gives 16 bytes, which BitConverter.ToString writes as upper-case hex pairs joined by
      // dashes. For example, bytes 0x0A and 0xFF become "0A-FF", and dropping the dashes leaves a
      // 32-character name for the full digest.
      var loader = this;
      // The cache file name is a hash of the whole URL, so each distinct URL has its own cached
      // file.
      var fp = loader.cachedFilePath(System.BitConverter.ToString(System.Security.Cryptography.MD5.Create().ComputeHash(System.Text.Encoding.UTF8.GetBytes(url.ToString()))).Replace("-", ""));
      // The key is set on the calling thread before any work is queued, so a later call for the
      // same view replaces it and makes any earlier queued job skip its display.
      view.Key = fp;
      // A cached file that exists and is not empty is only read from disk; anything else,
      // including an empty file left by a failed download, is downloaded again first.
      if (Helpers.existsAndNotEmpty(fp)) {
        // Cache hit: the worker only loads the cached file.
        Threading.op_PlusGreater((Microsoft.FSharp.Core.FSharpFunc<Threading.WorkerInfo, Microsoft.FSharp.Core.Unit>) new global::ImageCallbacks.ImageCallbacks2.LoadFileWorker(this, view, callback, fp), tasksQueue);
        return;
      }
      else {
        // Cache miss: the worker downloads into fp and then loads it.
        Threading.op_PlusGreater((Microsoft.FSharp.Core.FSharpFunc<Threading.WorkerInfo, Microsoft.FSharp.Core.Unit>) new global::ImageCallbacks.ImageCallbacks2.DownloadThenLoadWorker(this, view, callback, url, fp), tasksQueue);
        return;
      }
    }
  }

  [System.Serializable]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
  public partial class ImagesService
  {
    /// <summary>
    /// None until Current first creates the service; reset to none by the ImageCallbacks2 static
    /// constructor.
    /// </summary>
    internal static Microsoft.FSharp.Core.FSharpOption<ImagesService> instance;
    /// <summary>
    /// Set by Init or, when missing, by Current. LoadImage reads it for each new loader.
    /// </summary>
    internal static Microsoft.FSharp.Core.FSharpOption<Threading.TasksQueue> queue;
    /// <summary>
    /// Progress of the static setup: 1 after instance is reset, 2 after queue is reset.
    /// </summary>
    internal static int initState;

    /// <summary>
    /// Init replaces any queue that is already stored. Call it before the first read of Current, or
    /// Current will make its own default queue.
    /// </summary>
    public static void Init(Threading.TasksQueue tq) {
      // Fails through FailStaticInit while the static setup has not reached 2.
      if (global::PelriRia.MobileApp.AndroidCore.ImagesService.initState < 2) {
        Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
      }
      else {
        
      }
      queue = Microsoft.FSharp.Core.FSharpOption<Threading.TasksQueue>.Some(tq);
    }

    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Value, 0)]
    public static ImagesService Current {
      get {
        if (global::PelriRia.MobileApp.AndroidCore.ImagesService.initState < 1) {
          Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
        }
        else {
          
        }
        // Current creates the service and a default queue the first time either one is missing.
        // Later reads return the same instance, as long as a queue is present.
        var currentInstance = instance;
        if (global::PelriRia.MobileApp.AndroidCore.ImagesService.initState < 2) {
          Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
        }
        else {
          
        }
        var currentQueue = queue;
        // Four cases. When instance and queue are both present, the stored service is returned.
        // When only the instance is present, a default queue is added. When only the queue is
        // present, it is kept and the service is created. When neither is present, both are
        // created. For example, after Init(tq), the first read stores a new service and keeps tq.
        if (currentInstance != null) {
          var c = currentInstance;
          if (currentQueue != null) {
            var queueOption = currentQueue;
            Threading.TasksQueue a = queueOption.Value;
            ImagesService b = c.Value;
            return b;
          }
          ImagesService existing = c.Value;
          var newQ = new PelriRia.MobileApp.AndroidCore.Threading.TasksQueue(PelriRia.MobileApp.AndroidCore.Threading.Defaultconfig, null) ;
          queue = Microsoft.FSharp.Core.FSharpOption<Threading.TasksQueue>.Some(newQ);
          return existing;
        }
        else {
          if (currentQueue != null) {
            var queueOption = currentQueue;
            Threading.TasksQueue a = queueOption.Value;
            var service = new PelriRia.MobileApp.AndroidCore.ImagesService();
            instance = Microsoft.FSharp.Core.FSharpOption<ImagesService>.Some(service);
            return service;
          }
          // With neither set, for example on the first read when Init was never called, a default
          // queue is made from Threading.Defaultconfig before the service.
          var newQ = new PelriRia.MobileApp.AndroidCore.Threading.TasksQueue(PelriRia.MobileApp.AndroidCore.Threading.Defaultconfig, null) ;
          queue = Microsoft.FSharp.Core.FSharpOption<Threading.TasksQueue>.Some(newQ);
          var newInstance = new PelriRia.MobileApp.AndroidCore.ImagesService();
          instance = Microsoft.FSharp.Core.FSharpOption<ImagesService>.Some(newInstance);
          return newInstance;
        }
      }
    }

    public void LoadImage(Extensions.IImageDisplay v, System.Uri url, [Microsoft.FSharp.Core.OptionalArgument] Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>> callback) {
      // Cached images go into an images folder under the personal folder, which is created when it
      // is missing. The check and creation are repeated on every load.
      var imagesDir = System.IO.Path.Combine((System.String) System.Environment.GetFolderPath((System.Environment.SpecialFolder)System.Environment.SpecialFolder.Personal), (System.String) "images");
      if (!System.IO.Directory.Exists(imagesDir)) {
        var createdDir = System.IO.Directory.CreateDirectory(imagesDir);
      }
      else {
        
      }
      // Fails through FailStaticInit while the static setup has not reached 2.
      if (global::PelriRia.MobileApp.AndroidCore.ImagesService.initState < 2) {
        Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
      }
      else {
        
      }
      var currentQueue = queue;
      // A new loader is made for each request, but it shares the static queue. The queue must
      // already be set, which reading Current makes sure of.
      var loader = new PelriRia.MobileApp.AndroidCore.ImagesLoader(currentQueue.Value, imagesDir);
      // The callback is copied into a new option, with null meaning none, and given to
      // DisplayAsync.
      if (callback != null) {
        var callbackOption = callback;
        Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> callbackValue = callbackOption.Value;
        loader.DisplayAsync(v, url, Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>>.Some(callbackValue));
        return;
      }
      else {
        loader.DisplayAsync(v, url, null);
        return;
      }
    }

    /// <summary>
    /// Touches ImageCallbacks2.InitializedFlag, so that class's static constructor sets instance,
    /// queue and initState before any ImagesService member runs.
    /// </summary>
    static ImagesService() {
      global::ImageCallbacks.ImageCallbacks2.InitializedFlag = 0;
      var initialized = global::ImageCallbacks.ImageCallbacks2.InitializedFlag;
    }
  }

  [System.Serializable]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
  public partial class ImageViewWithEffect : Android.Widget.ImageView
  {
    /// <summary>
    /// Null, meaning none, draws as a plain ImageView. Set here or through
    /// DelayLoadedImage.SetImageEffect.
    /// </summary>
    public Microsoft.FSharp.Core.FSharpOption<IImageEffect> imageEffect;

    /// <summary>
    /// No redraw is requested, so the effect shows on the view's next draw.
    /// </summary>
    public void SetImageEffect(IImageEffect effect) {
      imageEffect = Microsoft.FSharp.Core.FSharpOption<IImageEffect>.Some(effect);
    }

    public override void Draw(Android.Graphics.Canvas canvas) {
      {
      var effectOption = imageEffect;
      // With no effect, the ImageView draws normally.
      if (effectOption == null) {
        base.Draw(canvas);
        return;
      }
      else {
        var effectValue = effectOption;
        IImageEffect effect = effectValue.Value;
        // When the effect asks for it, the normal image is drawn first and the effect then draws
        // on top of it. Otherwise only the effect draws.
        if (effect.MustDrawOriginal()) {
          base.Draw(canvas);
        }
        else {
          
        }
        // The view's current width and height are passed so the effect can scale to the laid-out
        // size.
        effect.Draw(Drawable, canvas, new System.Drawing.Size(this.Width, this.Height));
      }

      }
    }
  }

  [System.Serializable]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
  public partial class DelayLoadedImage : Android.Widget.RelativeLayout, Extensions.IImageDisplay
  {
    /// <summary>
    /// Shown centred inside progressContainer; created by BuildLayout.
    /// </summary>
    public Android.Widget.ProgressBar progressBar;
    /// <summary>
    /// None until BuildLayout runs. While it is none, SetImageEffect and Clear do nothing, while
    /// the IImageDisplay members throw on Value.
    /// </summary>
    public Microsoft.FSharp.Core.FSharpOption<ImageViewWithEffect> imageView;
    /// <summary>
    /// Full-size grey cover over the image. SetUrl shows it and HideProgressCallback hides it.
    /// </summary>
    public Android.Widget.RelativeLayout progressContainer;
    /// <summary>
    /// Key of the current load: the cache path for URLs or the local path for files. loadImgFile
    /// compares against it to drop outdated jobs.
    /// </summary>
    public System.String key;
    /// <summary>
    /// Action set by AfterImageLoad and run by HideProgressCallback after a load shows its picture.
    /// </summary>
    public Microsoft.FSharp.Core.FSharpOption<System.Action<Android.Widget.ImageView>> afterLoad;
    /// <summary>
    /// The members below fail through FailInit while this is below 1.
    /// </summary>
    internal int initializationState;

    /// <summary>
    /// Children are added in order: the image first and then the grey placeholder, so the
    /// placeholder covers the image until it is hidden.
    /// </summary>
    internal void BuildLayout() {
      // Fails through FailInit while initializationState is below 1.
      if (initializationState < 1) {
        Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailInit();
      }
      else {
        
      }
      // The -1 layout values mean match_parent for width and height. CenterCrop scales the picture
      // to fill the layout and crops what overflows.
      var newImageView = new PelriRia.MobileApp.AndroidCore.ImageViewWithEffect(this.Context);
      ((View) newImageView).LayoutParameters = (global::Android.Views.ViewGroup.LayoutParams) new global::Android.Widget.RelativeLayout.LayoutParams(-1, -1);
      newImageView.SetScaleType(ImageView.ScaleType.CenterCrop);
      ((ViewGroup) this).AddView((View) newImageView);
      imageView = Microsoft.FSharp.Core.FSharpOption<PelriRia.MobileApp.AndroidCore.ImageViewWithEffect>.Some( newImageView);
      // Added after the image, full size with a light grey background, so it hides the image while
      // visible.
      progressContainer = new Android.Widget.RelativeLayout(this.Context);
      ((View) progressContainer).LayoutParameters = (global::Android.Views.ViewGroup.LayoutParams) new global::Android.Widget.RelativeLayout.LayoutParams(-1, -1);
      ((View) progressContainer).SetBackgroundColor(Color.LightGray);
      ((ViewGroup) this).AddView((View) progressContainer);
      // Full width and wrap-content height (-1, -2), then centred in the container by the
      // CenterInParent rule.
      progressBar = new Android.Widget.ProgressBar(this.Context);
      ((View) progressBar).LayoutParameters = (global::Android.Views.ViewGroup.LayoutParams) new global::Android.Widget.RelativeLayout.LayoutParams(-1, -2);
      // The params are read back from the view so the centring rule can be added to them.
      RelativeLayout.LayoutParams b = (global::Android.Widget.RelativeLayout.LayoutParams) ((View) progressBar).LayoutParameters;
      b.AddRule(LayoutRules.CenterInParent);
      ((View) progressBar).SetBackgroundColor(Color.LightGray);
      ((ViewGroup) progressContainer).AddView((View) progressBar);
    }

    /// <summary>
    /// Only one action is kept; a later call replaces the earlier one.
    /// </summary>
    public void AfterImageLoad(Action<ImageView> callback) {
      if (initializationState < 1) {
        Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailInit();
      }
      else {
        
      }
      afterLoad = Microsoft.FSharp.Core.FSharpOption<System.Action<Android.Widget.ImageView>>.Some(callback);
    }

    /// <summary>
    /// Setting Visibility changes a view, so this belongs on the UI thread; the load itself may
    /// finish later.
    /// </summary>
    public void SetUrl(System.Uri url) {
      if (initializationState < 1) {
        Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailInit();
      }
      else {
        
      }
      ((View) progressContainer).Visibility = ViewStates.Visible;
      // Passes itself as the display along with a HideProgressCallback. DisplayAsync or loadImgUrl
      // then overwrites this view's key.
      ImagesService.Current.LoadImage( (global::Extensions.IImageDisplay) (( (global::Extensions.IImageDisplay) this) ), url, Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>>.Some(new global::ImageCallbacks.ImageCallbacks2.HideProgressCallback((( (global::PelriRia.MobileApp.AndroidCore.DelayLoadedImage) this)))));
    }

    /// <summary>
    /// Before BuildLayout has made the image view, the call does nothing and the effect is not
    /// kept.
    /// </summary>
    public void SetImageEffect(IImageEffect effect) {
      if (initializationState < 1) {
        Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailInit();
      }
      else {
        
      }
      var imView = imageView;
      if (imView == null) {
        return;
      }
      else {
        var imViewValue = imView;
        imViewValue.Value.imageEffect = Microsoft.FSharp.Core.FSharpOption<IImageEffect>.Some(effect);
      }
    }

    /// <summary>
    /// Releases the inner image through Extensions.freeImg. The key and placeholder are left as
    /// they are, so a pending load for the current key can still show its picture.
    /// </summary>
    public void Clear() {
      if (initializationState < 1) {
        Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailInit();
      }
      else {
        
      }
      var imView = imageView;
      if (imView == null) {
        return;
      }
      else {
        var imViewValue = imView;
        ImageViewWithEffect freeImg = imViewValue.Value;
        Extensions.freeImg(freeImg);
      }
    }

    /// <summary>
    /// Called from SetDrawableCallback on the UI thread. It throws while imageView is none.
    /// </summary>
    void global::Extensions.IImageDisplay.SetImageDrawable(Android.Graphics.Drawables.Drawable d) {
      if (initializationState < 1) {
        Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailInit();
      }
      else {
        
      }
      // This throws if BuildLayout has not yet made the image view.
      imageView.Value.SetImageDrawable(d);
    }

    /// <summary>
    /// Written by DisplayAsync and loadImgUrl on the calling thread, and read by loadImgFile, which
    /// may run on a queue worker.
    /// </summary>
    System.String global::Extensions.IImageDisplay.Key {
      get {
        if (initializationState < 1) {
          Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailInit();
        }
        else {
          
        }
        return key;
      }

      set {
        if (initializationState < 1) {
          Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailInit();
        }
        else {
          
        }
        key = value;
      }
    }

    /// <summary>
    /// Throws while imageView is none, like SetImageDrawable.
    /// </summary>
    Android.Graphics.Drawables.Drawable global::Extensions.IImageDisplay.Drawable {
      get {
        if (initializationState < 1) {
          Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailInit();
        }
        else {
          
        }
        return imageView.Value.Drawable;
      }
    }
  }

}
