/*
 * Exposes the Java view com/lormevik/reader/GLView to C# as GLView, and the nested Java interface
 * GLView$IPopupShow as IPopupShow. Calls from C# into Java go one way: each public member packs
 * its arguments into a stackalloc JniArgumentValue block and invokes the Java method through the
 * shared static _members, naming it by its exact Java name and JNI signature. Calls from Java into
 * C# go the other way: for each overridable member, a static n_ method, handed to the runtime by
 * its Get...Handler through the Register attribute, finds the managed peer and calls the virtual
 * C# member, so an override in a C# subclass sees calls that Java makes. IPopupShowInvoker wraps
 * Java objects that implement IPopupShow, and holds a global reference to their class for
 * method-ID lookups until it is disposed.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Lormevik.Reader {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.lormevik.reader']/class[@name='GLView']"
	[global::Android.Runtime.Register ("com/lormevik/reader/GLView", DoNotGenerateAcw=true)]
	public class GLView : global::Android.Opengl.GLSurfaceView, global::Com.Lormevik.Reader.GLCanvas.ICanvasListener, global::Android.Runtime.IJavaObject {

		/// <summary>
		/// GLView binds the existing Java class com/lormevik/reader/GLView, and no Java callable
		/// wrapper is generated for it, so every member here forwards through JNI. Each STA_* value
		/// mirrors the Java constant named in its Register attribute and must stay equal to it.
		/// StaNone through StaStamp run contiguously from 0 to 8, but StaAnnot is 100, so any code
		/// that treats states as the range 0 to 8 will not include it.
		/// </summary>
		[global::Android.Runtime.Register ("STA_ANNOT")]
		public const int StaAnnot = 100;

		/// <summary>
		/// These are C# const fields, so the compiler copies each value into every assembly that
		/// reads it. Changing a value here therefore needs a rebuild of those assemblies, and the
		/// value must still equal the Java field of the same name.
		/// </summary>
		[global::Android.Runtime.Register ("STA_ELLIPSE")]
		public const int StaEllipse = 5;

		[global::Android.Runtime.Register ("STA_INK")]
		public const int StaInk = 3;

		[global::Android.Runtime.Register ("STA_LINE")]
		public const int StaLine = 7;

		/// <summary>
		/// StaNone is 0, which is also the value any int field holds before it is assigned, so a
		/// state that was never set reads as StaNone.
		/// </summary>
		[global::Android.Runtime.Register ("STA_NONE")]
		public const int StaNone = 0;

		[global::Android.Runtime.Register ("STA_NOTE")]
		public const int StaNote = 6;

		[global::Android.Runtime.Register ("STA_RECT")]
		public const int StaRect = 4;

		[global::Android.Runtime.Register ("STA_SELECT")]
		public const int StaSelect = 2;

		[global::Android.Runtime.Register ("STA_STAMP")]
		public const int StaStamp = 8;

		[global::Android.Runtime.Register ("STA_ZOOM")]
		public const int StaZoom = 1;
		/// <summary>
		/// Shared by every GLView instance. It ties the JNI class name to this managed type and
		/// caches the class reference and the method IDs that the Invoke* calls look up by their
		/// encoded "name.signature" strings. The class name must equal the one in the Register
		/// attribute on the class, or every lookup resolves against a different Java class.
		/// </summary>
		static readonly JniPeerMembers _members =  new Android.Runtime.XAPeerMembers ("com/lormevik/reader/GLView", typeof (GLView));

		/// <summary>
		/// Raw JNI handle of the GLView Java class, read through _members. It is internal so that
		/// other binding code in this assembly can pass it to JNI calls. The reference belongs to
		/// _members, so callers must not delete it.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The runtime reads this to find the class reference and method table for a peer.
		/// Returning the one static instance keeps all GLView objects on a single cache. The
		/// attributes hide it from the debugger and the editor because only the runtime uses it.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Java class at which this binding stops. The runtime uses it with ThresholdType when it
		/// dispatches calls for peers whose managed type derives from GLView.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// ManagedPeerType is the typeof(GLView) that was passed to _members, so a C# subclass
		/// still reports GLView here rather than its own type.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The runtime uses this to wrap a Java GLView that already exists, such as one Java hands
		/// back to C#. No Java constructor runs. transfer says whether the new peer takes over the
		/// given reference or keeps its own.
		/// </summary>
		protected GLView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Creates a new Java GLView through its (Context) constructor and binds this managed
		/// object to it.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe GLView (global::Android.Content.Context p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means this peer was bound to an existing Java object before the
			// constructor body ran. Returning here avoids allocating a second Java object, which
			// would be left without a peer.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null Context is sent as IntPtr.Zero, which Java receives as null. The cast
				// only reads the existing handle of the wrapper.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// GetType() is passed so that, when this is a C# subclass, the Java object is
				// created from the class generated for that subclass rather than from plain
				// GLView.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;)V", GetType (), __args);
				// TransferLocalRef lets the peer take over the local reference that
				// StartCreateInstance returned. This must happen before FinishCreateInstance,
				// which works on this peer's reference.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Completes construction with the same signature and arguments, so the signature
				// string must stay identical in both calls.
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;)V", this, __args);
			} finally {
				// Only the raw handle of p0 sits in the stackalloc block. KeepAlive stops the
				// garbage collector from finalizing the wrapper, and so releasing that handle,
				// before the JNI calls have finished.
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Same flow as the Context-only constructor, but uses the (Context, AttributeSet)
		/// signature, which is the one Android's layout inflater looks for when it builds a view
		/// from XML.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
		public unsafe GLView (global::Android.Content.Context p0, global::Android.Util.IAttributeSet p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// The cast requires the IAttributeSet implementation to derive from
				// Java.Lang.Object. A managed implementation that does not would throw
				// InvalidCastException here, before any Java object exists.
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
				// Both wrappers are kept alive because both of their handles are in the argument
				// block.
				global::System.GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Caches the delegate that Java calls for BundleRestorePos. Holding it in a static field
		/// also keeps it from being collected while native code still points at it.
		/// </summary>
		static Delegate cb_BundleRestorePos_Landroid_os_Bundle_;
#pragma warning disable 0169
		/// <summary>
		/// The runtime finds this method by the name given as the third Register argument on
		/// BundleRestorePos. It calls the method when it registers native methods for a Java class
		/// generated for a C# subclass. The delegate is created on first request and then reused.
		/// </summary>
		static Delegate GetBundleRestorePos_Landroid_os_Bundle_Handler ()
		{
			if (cb_BundleRestorePos_Landroid_os_Bundle_ == null)
				cb_BundleRestorePos_Landroid_os_Bundle_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_BundleRestorePos_Landroid_os_Bundle_);
			return cb_BundleRestorePos_Landroid_os_Bundle_;
		}

		/// <summary>
		/// Runs when Java calls BundleRestorePos on an object whose peer is managed. Both
		/// references are wrapped with DoNotTransfer because they belong to the JNI call frame. The
		/// virtual call then reaches any C# override.
		/// </summary>
		static void n_BundleRestorePos_Landroid_os_Bundle_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// The null-forgiving operator asserts that a peer exists for native__this. The pair
			// only runs for objects that have a managed peer, so the lookup has something to find.
			global::Com.Lormevik.Reader.GLView __this = global::Java.Lang.Object.GetObject<global::Com.Lormevik.Reader.GLView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// p0 is null when Java passed null, and the managed method is called with null in that
			// case.
			global::Android.OS.Bundle? p0 = global::Java.Lang.Object.GetObject<global::Android.OS.Bundle> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.BundleRestorePos (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lormevik.reader']/class[@name='GLView']/method[@name='BundleRestorePos' and count(parameter)=1 and parameter[1][@type='android.os.Bundle']]"
		[global::Android.Runtime.Register ("BundleRestorePos", "(Landroid/os/Bundle;)V", "GetBundleRestorePos_Landroid_os_Bundle_Handler")]
		public virtual unsafe void BundleRestorePos (global::Android.OS.Bundle? p0)
		{
			// Forwards to Java's BundleRestorePos(Bundle). A null Bundle becomes a Java null. The
			// finally block keeps the wrapper alive until the call returns.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// InvokeVirtualVoidMethod decides between a virtual and a non-virtual JNI call
				// from the peer's type. When a C# override calls base, the non-virtual path
				// reaches the Java method instead of looping back into the override.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("BundleRestorePos.(Landroid/os/Bundle;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Delegate cache for Java-to-managed BundleSavePos calls; it follows the same
		/// lazy-creation pattern as BundleRestorePos.
		/// </summary>
		static Delegate cb_BundleSavePos_Landroid_os_Bundle_;
#pragma warning disable 0169
		static Delegate GetBundleSavePos_Landroid_os_Bundle_Handler ()
		{
			if (cb_BundleSavePos_Landroid_os_Bundle_ == null)
				cb_BundleSavePos_Landroid_os_Bundle_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_BundleSavePos_Landroid_os_Bundle_);
			return cb_BundleSavePos_Landroid_os_Bundle_;
		}

		/// <summary>
		/// Resolves the peer and the Bundle without taking ownership, then calls the virtual
		/// BundleSavePos so a C# override receives the Java call.
		/// </summary>
		static void n_BundleSavePos_Landroid_os_Bundle_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Lormevik.Reader.GLView __this = global::Java.Lang.Object.GetObject<global::Com.Lormevik.Reader.GLView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.OS.Bundle? p0 = global::Java.Lang.Object.GetObject<global::Android.OS.Bundle> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.BundleSavePos (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lormevik.reader']/class[@name='GLView']/method[@name='BundleSavePos' and count(parameter)=1 and parameter[1][@type='android.os.Bundle']]"
		[global::Android.Runtime.Register ("BundleSavePos", "(Landroid/os/Bundle;)V", "GetBundleSavePos_Landroid_os_Bundle_Handler")]
		public virtual unsafe void BundleSavePos (global::Android.OS.Bundle? p0)
		{
			// Sends the Bundle handle, or zero for null, to Java's BundleSavePos(Bundle) and keeps
			// the wrapper alive through the call. Any writes Java makes go into the shared Java
			// Bundle object itself.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("BundleSavePos.(Landroid/os/Bundle;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Delegate cache for Java calls to PDFAddAnnotRect; its delegate type has to match the
		/// native shape of the n_ method: two pointers, four floats and an int.
		/// </summary>
		static Delegate cb_PDFAddAnnotRect_FFFFI;
#pragma warning disable 0169
		static Delegate GetPDFAddAnnotRect_FFFFIHandler ()
		{
			if (cb_PDFAddAnnotRect_FFFFI == null)
				cb_PDFAddAnnotRect_FFFFI = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPFFFFI_V) n_PDFAddAnnotRect_FFFFI);
			return cb_PDFAddAnnotRect_FFFFI;
		}

		/// <summary>
		/// The primitive arguments arrive by value, so only the peer needs resolving before the
		/// virtual call.
		/// </summary>
		static void n_PDFAddAnnotRect_FFFFI (IntPtr jnienv, IntPtr native__this, float p0, float p1, float p2, float p3, int p4)
		{
			global::Com.Lormevik.Reader.GLView __this = global::Java.Lang.Object.GetObject<global::Com.Lormevik.Reader.GLView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.PDFAddAnnotRect (p0, p1, p2, p3, p4);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lormevik.reader']/class[@name='GLView']/method[@name='PDFAddAnnotRect' and count(parameter)=5 and parameter[1][@type='float'] and parameter[2][@type='float'] and parameter[3][@type='float'] and parameter[4][@type='float'] and parameter[5][@type='int']]"
		[global::Android.Runtime.Register ("PDFAddAnnotRect", "(FFFFI)V", "GetPDFAddAnnotRect_FFFFIHandler")]
		public virtual unsafe void PDFAddAnnotRect (float p0, float p1, float p2, float p3, int p4)
		{
			// All five arguments are primitives, so no handle is involved. That is why there is no
			// try/finally or KeepAlive, unlike the methods that pass objects.
			JniArgumentValue* __args = stackalloc JniArgumentValue [5];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			__args [2] = new JniArgumentValue (p2);
			__args [3] = new JniArgumentValue (p3);
			__args [4] = new JniArgumentValue (p4);
			// The JNI signature (FFFFI)V fixes the order: the four floats p0 to p3 first, then the
			// int p4. Reordering the slots in __args would pass values into the wrong Java
			// parameters.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("PDFAddAnnotRect.(FFFFI)V", this, __args);
		}

		/// <summary>
		/// Delegate cache for Java calls to PDFCanSave; the handler returns a bool, which the
		/// runtime hands back to Java as a jboolean.
		/// </summary>
		static Delegate cb_PDFCanSave;
#pragma warning disable 0169
		static Delegate GetPDFCanSaveHandler ()
		{
			if (cb_PDFCanSave == null)
				cb_PDFCanSave = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_PDFCanSave);
			return cb_PDFCanSave;
		}

		/// <summary>
		/// Returns the result of the managed, possibly overridden, PDFCanSave to the calling Java
		/// code.
		/// </summary>
		static bool n_PDFCanSave (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Lormevik.Reader.GLView __this = global::Java.Lang.Object.GetObject<global::Com.Lormevik.Reader.GLView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.PDFCanSave ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lormevik.reader']/class[@name='GLView']/method[@name='PDFCanSave' and count(parameter)=0]"
		[global::Android.Runtime.Register ("PDFCanSave", "()Z", "GetPDFCanSaveHandler")]
		public virtual unsafe bool PDFCanSave ()
		{
			// No arguments, so null is passed for the argument pointer. The Java boolean result is
			// returned as a C# bool.
			return _members.InstanceMethods.InvokeVirtualBooleanMethod ("PDFCanSave.()Z", this, null);
		}

		/// <summary>
		/// Delegate cache for Java calls to PDFCancelAnnot.
		/// </summary>
		static Delegate cb_PDFCancelAnnot;
#pragma warning disable 0169
		static Delegate GetPDFCancelAnnotHandler ()
		{
			if (cb_PDFCancelAnnot == null)
				cb_PDFCancelAnnot = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_PDFCancelAnnot);
			return cb_PDFCancelAnnot;
		}

		/// <summary>
		/// Resolves the peer and calls the virtual managed PDFCancelAnnot.
		/// </summary>
		static void n_PDFCancelAnnot (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Lormevik.Reader.GLView __this = global::Java.Lang.Object.GetObject<global::Com.Lormevik.Reader.GLView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.PDFCancelAnnot ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lormevik.reader']/class[@name='GLView']/method[@name='PDFCancelAnnot' and count(parameter)=0]"
		[global::Android.Runtime.Register ("PDFCancelAnnot", "()V", "GetPDFCancelAnnotHandler")]
		public virtual unsafe void PDFCancelAnnot ()
		{
			// Parameterless void call; null stands in for the argument block because the signature
			// ()V has no slots.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("PDFCancelAnnot.()V", this, null);
		}

		/// <summary>
		/// Delegate cache for Java calls to PDFClose.
		/// </summary>
		static Delegate cb_PDFClose;
#pragma warning disable 0169
		static Delegate GetPDFCloseHandler ()
		{
			if (cb_PDFClose == null)
				cb_PDFClose = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_PDFClose);
			return cb_PDFClose;
		}

		/// <summary>
		/// Gives a C# override of PDFClose the calls that Java makes.
		/// </summary>
		static void n_PDFClose (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Lormevik.Reader.GLView __this = global::Java.Lang.Object.GetObject<global::Com.Lormevik.Reader.GLView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.PDFClose ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lormevik.reader']/class[@name='GLView']/method[@name='PDFClose' and count(parameter)=0]"
		[global::Android.Runtime.Register ("PDFClose", "()V", "GetPDFCloseHandler")]
		public virtual unsafe void PDFClose ()
		{
			// Forwards to Java's PDFClose(). The managed wrapper stays usable afterwards; only its
			// Handle and Dispose control the peer's lifetime.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("PDFClose.()V", this, null);
		}

		/// <summary>
		/// Delegate cache for Java calls to PDFEditAnnot.
		/// </summary>
		static Delegate cb_PDFEditAnnot;
#pragma warning disable 0169
		static Delegate GetPDFEditAnnotHandler ()
		{
			if (cb_PDFEditAnnot == null)
				cb_PDFEditAnnot = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_PDFEditAnnot);
			return cb_PDFEditAnnot;
		}

		/// <summary>
		/// Resolves the peer and dispatches to the managed PDFEditAnnot.
		/// </summary>
		static void n_PDFEditAnnot (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Lormevik.Reader.GLView __this = global::Java.Lang.Object.GetObject<global::Com.Lormevik.Reader.GLView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.PDFEditAnnot ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lormevik.reader']/class[@name='GLView']/method[@name='PDFEditAnnot' and count(parameter)=0]"
		[global::Android.Runtime.Register ("PDFEditAnnot", "()V", "GetPDFEditAnnotHandler")]
		public virtual unsafe void PDFEditAnnot ()
		{
			// Parameterless void forward to Java's PDFEditAnnot().
			_members.InstanceMethods.InvokeVirtualVoidMethod ("PDFEditAnnot.()V", this, null);
		}

		/// <summary>
		/// Delegate cache for Java calls to PDFEndAnnot.
		/// </summary>
		static Delegate cb_PDFEndAnnot;
#pragma warning disable 0169
		static Delegate GetPDFEndAnnotHandler ()
		{
			if (cb_PDFEndAnnot == null)
				cb_PDFEndAnnot = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_PDFEndAnnot);
			return cb_PDFEndAnnot;
		}

		/// <summary>
		/// Resolves the peer and dispatches to the managed PDFEndAnnot.
		/// </summary>
		static void n_PDFEndAnnot (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Lormevik.Reader.GLView __this = global::Java.Lang.Object.GetObject<global::Com.Lormevik.Reader.GLView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.PDFEndAnnot ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lormevik.reader']/class[@name='GLView']/method[@name='PDFEndAnnot' and count(parameter)=0]"
		[global::Android.Runtime.Register ("PDFEndAnnot", "()V", "GetPDFEndAnnotHandler")]
		public virtual unsafe void PDFEndAnnot ()
		{
			// Parameterless void forward to Java's PDFEndAnnot().
			_members.InstanceMethods.InvokeVirtualVoidMethod ("PDFEndAnnot.()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lormevik.reader']/class[@name='GLView']/method[@name='PDFFind' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("PDFFind", "(I)V", "")]
		public unsafe void PDFFind (int p0)
		{
			// PDFFind is not virtual and its Register attribute has an empty connector. No handler
			// exists, so a C# subclass cannot intercept it and Java's own calls never reach
			// managed code.
			const string __id = "PDFFind.(I)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			// The call is non-virtual, so it always runs GLView's Java PDFFind, even on an object
			// whose Java class is generated for a subclass.
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lormevik.reader']/class[@name='GLView']/method[@name='PDFFindEnd' and count(parameter)=0]"
		[global::Android.Runtime.Register ("PDFFindEnd", "()V", "")]
		public unsafe void PDFFindEnd ()
		{
			// Same non-virtual pattern as PDFFind, with no arguments.
			const string __id = "PDFFindEnd.()V";
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lormevik.reader']/class[@name='GLView']/method[@name='PDFFindStart' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean'] and parameter[3][@type='boolean']]"
		[global::Android.Runtime.Register ("PDFFindStart", "(Ljava/lang/String;ZZ)V", "")]
		public unsafe void PDFFindStart (string p0, bool p1, bool p2)
		{
			// Third of the non-virtual members. Its Java signature takes a String and two
			// booleans.
			const string __id = "PDFFindStart.(Ljava/lang/String;ZZ)V";
			// Copies the managed string into a new Java String local reference. That reference is
			// owned here, so the finally block must delete it whether or not the call throws.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				// Booleans p1 and p2 go in the second and third slots, in the order given by the
				// ZZ in the signature.
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				// Releases the local reference. Without this, each call would leave one reference
				// in the JNI local table until the current native frame returns.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Delegate cache for Java calls to PDFGetCurrPage; the handler returns an int straight
		/// back to Java.
		/// </summary>
		static Delegate cb_PDFGetCurrPage;
#pragma warning disable 0169
		static Delegate GetPDFGetCurrPageHandler ()
		{
			if (cb_PDFGetCurrPage == null)
				cb_PDFGetCurrPage = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_PDFGetCurrPage);
			return cb_PDFGetCurrPage;
		}

		/// <summary>
		/// Returns the managed, possibly overridden, PDFGetCurrPage result to Java without
		/// conversion.
		/// </summary>
		static int n_PDFGetCurrPage (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Lormevik.Reader.GLView __this = global::Java.Lang.Object.GetObject<global::Com.Lormevik.Reader.GLView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.PDFGetCurrPage ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lormevik.reader']/class[@name='GLView']/method[@name='PDFGetCurrPage' and count(parameter)=0]"
		[global::Android.Runtime.Register ("PDFGetCurrPage", "()I", "GetPDFGetCurrPageHandler")]
		public virtual unsafe int PDFGetCurrPage ()
		{
			// The Java int result is returned as-is. The shown code does not say whether pages
			// count from 0 or 1.
			return _members.InstanceMethods.InvokeVirtualInt32Method ("PDFGetCurrPage.()I", this, null);
		}

		/// <summary>
		/// Delegate cache for Java calls to PDFGetDoc, whose handler returns an object reference.
		/// </summary>
		static Delegate cb_PDFGetDoc;
#pragma warning disable 0169
		static Delegate GetPDFGetDocHandler ()
		{
			if (cb_PDFGetDoc == null)
				cb_PDFGetDoc = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_PDFGetDoc);
			return cb_PDFGetDoc;
		}

		/// <summary>
		/// Java expects a JNI reference back. ToLocalJniHandle makes a new local reference to the
		/// managed result's Java object, which Java then owns in the calling frame.
		/// </summary>
		static IntPtr n_PDFGetDoc (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Lormevik.Reader.GLView __this = global::Java.Lang.Object.GetObject<global::Com.Lormevik.Reader.GLView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.PDFGetDoc ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lormevik.reader']/class[@name='GLView']/method[@name='PDFGetDoc' and count(parameter)=0]"
		[global::Android.Runtime.Register ("PDFGetDoc", "()Lcom/lormevik/pdf/Document;", "GetPDFGetDocHandler")]
		public virtual unsafe global::Com.Lormevik.Pdf.Document PDFGetDoc ()
		{
			// The Java result's local reference is handed to GetObject with TransferLocalRef, so
			// the returned Document wrapper owns it and no separate release is needed.
			return global::Java.Lang.Object.GetObject<global::Com.Lormevik.Pdf.Document> (_members.InstanceMethods.InvokeVirtualObjectMethod ("PDFGetDoc.()Lcom/lormevik/pdf/Document;", this, null).Handle, JniHandleOwnership.TransferLocalRef)!;
		}

		/// <summary>
		/// Delegate cache for Java calls to PDFGotoPage.
		/// </summary>
		static Delegate cb_PDFGotoPage_I;
#pragma warning disable 0169
		static Delegate GetPDFGotoPage_IHandler ()
		{
			if (cb_PDFGotoPage_I == null)
				cb_PDFGotoPage_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_PDFGotoPage_I);
			return cb_PDFGotoPage_I;
		}

		/// <summary>
		/// Passes the int from Java unchanged to the managed PDFGotoPage.
		/// </summary>
		static void n_PDFGotoPage_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Lormevik.Reader.GLView __this = global::Java.Lang.Object.GetObject<global::Com.Lormevik.Reader.GLView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.PDFGotoPage (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lormevik.reader']/class[@name='GLView']/method[@name='PDFGotoPage' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("PDFGotoPage", "(I)V", "GetPDFGotoPage_IHandler")]
		public virtual unsafe void PDFGotoPage (int p0)
		{
			// Places the page value in the single int slot of the (I)V signature and calls Java's
			// PDFGotoPage.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("PDFGotoPage.(I)V", this, __args);
		}

		/// <summary>
		/// Delegate cache for Java calls to PDFOpen. The connector string in Register must equal
		/// the name of the handler method below, character for character, because the runtime looks
		/// the handler up by that text.
		/// </summary>
		static Delegate cb_PDFOpen_Lcom_selmeria_Document_Lcom_lormevik_view_ILayoutView_PDFLayoutListener_Lcom_lormevik_reader_GLCanvas_I;
#pragma warning disable 0169
		static Delegate GetPDFOpen_Lcom_selmeria_Document_Lcom_lormevik_view_ILayoutView_PDFLayoutListener_Lcom_lormevik_reader_GLCanvas_IHandler ()
		{
			if (cb_PDFOpen_Lcom_selmeria_Document_Lcom_lormevik_view_ILayoutView_PDFLayoutListener_Lcom_lormevik_reader_GLCanvas_I == null)
				cb_PDFOpen_Lcom_selmeria_Document_Lcom_lormevik_view_ILayoutView_PDFLayoutListener_Lcom_lormevik_reader_GLCanvas_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLLI_V) n_PDFOpen_Lcom_selmeria_Document_Lcom_lormevik_view_ILayoutView_PDFLayoutListener_Lcom_lormevik_reader_GLCanvas_I);
			return cb_PDFOpen_Lcom_selmeria_Document_Lcom_lormevik_view_ILayoutView_PDFLayoutListener_Lcom_lormevik_reader_GLCanvas_I;
		}

		/// <summary>
		/// Wraps three object references, each may be null, without taking ownership, and passes
		/// the int through before calling the virtual PDFOpen.
		/// </summary>
		static void n_PDFOpen_Lcom_selmeria_Document_Lcom_lormevik_view_ILayoutView_PDFLayoutListener_Lcom_lormevik_reader_GLCanvas_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, int p3)
		{
			global::Com.Lormevik.Reader.GLView __this = global::Java.Lang.Object.GetObject<global::Com.Lormevik.Reader.GLView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Lormevik.Pdf.Document? p0 = global::Java.Lang.Object.GetObject<global::Com.Lormevik.Pdf.Document> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The listener parameter is the managed form of the Java nested interface
			// ILayoutView$PDFLayoutListener. In JNI signatures the nesting appears as a dollar
			// sign.
			global::Com.Lormevik.View.ILayoutViewPDFLayoutListener? p1 = global::Java.Lang.Object.GetObject<global::Com.Lormevik.View.ILayoutViewPDFLayoutListener> (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Com.Lormevik.Reader.GLCanvas? p2 = global::Java.Lang.Object.GetObject<global::Com.Lormevik.Reader.GLCanvas> (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.PDFOpen (p0, p1, p2, p3);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lormevik.reader']/class[@name='GLView']/method[@name='PDFOpen' and count(parameter)=4 and parameter[1][@type='com.lormevik.pdf.Document'] and parameter[2][@type='com.lormevik.view.ILayoutView.PDFLayoutListener'] and parameter[3][@type='com.lormevik.reader.GLCanvas'] and parameter[4][@type='int']]"
		[global::Android.Runtime.Register ("PDFOpen", "(Lcom/lormevik/pdf/Document;Lcom/lormevik/view/ILayoutView$PDFLayoutListener;Lcom/lormevik/reader/GLCanvas;I)V", "GetPDFOpen_Lcom_selmeria_Document_Lcom_lormevik_view_ILayoutView_PDFLayoutListener_Lcom_lormevik_reader_GLCanvas_IHandler")]
		public virtual unsafe void PDFOpen (global::Com.Lormevik.Pdf.Document? p0, global::Com.Lormevik.View.ILayoutViewPDFLayoutListener? p1, global::Com.Lormevik.Reader.GLCanvas? p2, int p3)
		{
			// Sends a Document, a listener and a GLCanvas, each as a handle or as zero for null,
			// plus an int, to Java's PDFOpen.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				__args [3] = new JniArgumentValue (p3);
				// The signature string must list the four parameter types in the same order as the
				// __args slots.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("PDFOpen.(Lcom/lormevik/pdf/Document;Lcom/lormevik/view/ILayoutView$PDFLayoutListener;Lcom/lormevik/reader/GLCanvas;I)V", this, __args);
			} finally {
				// All three object wrappers are kept alive because their raw handles are in the
				// argument block until the Java call returns.
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p1);
				global::System.GC.KeepAlive (p2);
			}
		}

		/// <summary>
		/// Delegate cache for Java calls to PDFPerformAnnot.
		/// </summary>
		static Delegate cb_PDFPerformAnnot;
#pragma warning disable 0169
		static Delegate GetPDFPerformAnnotHandler ()
		{
			if (cb_PDFPerformAnnot == null)
				cb_PDFPerformAnnot = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_PDFPerformAnnot);
			return cb_PDFPerformAnnot;
		}

		/// <summary>
		/// Resolves the peer and dispatches to the managed PDFPerformAnnot.
		/// </summary>
		static void n_PDFPerformAnnot (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Lormevik.Reader.GLView __this = global::Java.Lang.Object.GetObject<global::Com.Lormevik.Reader.GLView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.PDFPerformAnnot ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lormevik.reader']/class[@name='GLView']/method[@name='PDFPerformAnnot' and count(parameter)=0]"
		[global::Android.Runtime.Register ("PDFPerformAnnot", "()V", "GetPDFPerformAnnotHandler")]
		public virtual unsafe void PDFPerformAnnot ()
		{
			// Parameterless void forward to Java's PDFPerformAnnot().
			_members.InstanceMethods.InvokeVirtualVoidMethod ("PDFPerformAnnot.()V", this, null);
		}

		/// <summary>
		/// Delegate cache for Java calls to PDFRedo.
		/// </summary>
		static Delegate cb_PDFRedo;
#pragma warning disable 0169
		static Delegate GetPDFRedoHandler ()
		{
			if (cb_PDFRedo == null)
				cb_PDFRedo = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_PDFRedo);
			return cb_PDFRedo;
		}

		/// <summary>
		/// Resolves the peer and dispatches to the managed PDFRedo.
		/// </summary>
		static void n_PDFRedo (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Lormevik.Reader.GLView __this = global::Java.Lang.Object.GetObject<global::Com.Lormevik.Reader.GLView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.PDFRedo ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lormevik.reader']/class[@name='GLView']/method[@name='PDFRedo' and count(parameter)=0]"
		[global::Android.Runtime.Register ("PDFRedo", "()V", "GetPDFRedoHandler")]
		public virtual unsafe void PDFRedo ()
		{
			// Parameterless void forward to Java's PDFRedo().
			_members.InstanceMethods.InvokeVirtualVoidMethod ("PDFRedo.()V", this, null);
		}

		/// <summary>
		/// Delegate cache for Java calls to PDFRemoveAnnot.
		/// </summary>
		static Delegate cb_PDFRemoveAnnot;
#pragma warning disable 0169
		static Delegate GetPDFRemoveAnnotHandler ()
		{
			if (cb_PDFRemoveAnnot == null)
				cb_PDFRemoveAnnot = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_PDFRemoveAnnot);
			return cb_PDFRemoveAnnot;
		}

		/// <summary>
		/// Resolves the peer and dispatches to the managed PDFRemoveAnnot.
		/// </summary>
		static void n_PDFRemoveAnnot (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Lormevik.Reader.GLView __this = global::Java.Lang.Object.GetObject<global::Com.Lormevik.Reader.GLView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.PDFRemoveAnnot ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lormevik.reader']/class[@name='GLView']/method[@name='PDFRemoveAnnot' and count(parameter)=0]"
		[global::Android.Runtime.Register ("PDFRemoveAnnot", "()V", "GetPDFRemoveAnnotHandler")]
		public virtual unsafe void PDFRemoveAnnot ()
		{
			// Parameterless void forward to Java's PDFRemoveAnnot().
			_members.InstanceMethods.InvokeVirtualVoidMethod ("PDFRemoveAnnot.()V", this, null);
		}

		/// <summary>
		/// Delegate cache for Java calls to PDFSave, which returns a boolean to Java.
		/// </summary>
		static Delegate cb_PDFSave;
#pragma warning disable 0169
		static Delegate GetPDFSaveHandler ()
		{
			if (cb_PDFSave == null)
				cb_PDFSave = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_PDFSave);
			return cb_PDFSave;
		}

		/// <summary>
		/// Returns the managed PDFSave result to Java.
		/// </summary>
		static bool n_PDFSave (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Lormevik.Reader.GLView __this = global::Java.Lang.Object.GetObject<global::Com.Lormevik.Reader.GLView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.PDFSave ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lormevik.reader']/class[@name='GLView']/method[@name='PDFSave' and count(parameter)=0]"
		[global::Android.Runtime.Register ("PDFSave", "()Z", "GetPDFSaveHandler")]
		public virtual unsafe bool PDFSave ()
		{
			// Returns Java's boolean from PDFSave(). A Java exception would surface through the
			// invoke call instead of as false.
			return _members.InstanceMethods.InvokeVirtualBooleanMethod ("PDFSave.()Z", this, null);
		}

		/// <summary>
		/// Delegate cache for Java calls to PDFScrolltoPage.
		/// </summary>
		static Delegate cb_PDFScrolltoPage_I;
#pragma warning disable 0169
		static Delegate GetPDFScrolltoPage_IHandler ()
		{
			if (cb_PDFScrolltoPage_I == null)
				cb_PDFScrolltoPage_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_PDFScrolltoPage_I);
			return cb_PDFScrolltoPage_I;
		}

		/// <summary>
		/// Passes the int from Java unchanged to the managed PDFScrolltoPage.
		/// </summary>
		static void n_PDFScrolltoPage_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Lormevik.Reader.GLView __this = global::Java.Lang.Object.GetObject<global::Com.Lormevik.Reader.GLView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.PDFScrolltoPage (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lormevik.reader']/class[@name='GLView']/method[@name='PDFScrolltoPage' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("PDFScrolltoPage", "(I)V", "GetPDFScrolltoPage_IHandler")]
		public virtual unsafe void PDFScrolltoPage (int p0)
		{
			// Single int argument for Java's PDFScrolltoPage(int).
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("PDFScrolltoPage.(I)V", this, __args);
		}

		/// <summary>
		/// Delegate cache for Java calls to PDFSetBGColor.
		/// </summary>
		static Delegate cb_PDFSetBGColor_I;
#pragma warning disable 0169
		static Delegate GetPDFSetBGColor_IHandler ()
		{
			if (cb_PDFSetBGColor_I == null)
				cb_PDFSetBGColor_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_PDFSetBGColor_I);
			return cb_PDFSetBGColor_I;
		}

		/// <summary>
		/// Passes the int from Java unchanged to the managed PDFSetBGColor.
		/// </summary>
		static void n_PDFSetBGColor_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Lormevik.Reader.GLView __this = global::Java.Lang.Object.GetObject<global::Com.Lormevik.Reader.GLView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.PDFSetBGColor (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lormevik.reader']/class[@name='GLView']/method[@name='PDFSetBGColor' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("PDFSetBGColor", "(I)V", "GetPDFSetBGColor_IHandler")]
		public virtual unsafe void PDFSetBGColor (int p0)
		{
			// The int is passed to Java's PDFSetBGColor(int) bit for bit, with no conversion on
			// the way.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("PDFSetBGColor.(I)V", this, __args);
		}

		/// <summary>
		/// Delegate cache for Java calls to PDFSetEllipse.
		/// </summary>
		static Delegate cb_PDFSetEllipse_I;
#pragma warning disable 0169
		static Delegate GetPDFSetEllipse_IHandler ()
		{
			if (cb_PDFSetEllipse_I == null)
				cb_PDFSetEllipse_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_PDFSetEllipse_I);
			return cb_PDFSetEllipse_I;
		}

		/// <summary>
		/// Passes the int from Java unchanged to the managed PDFSetEllipse.
		/// </summary>
		static void n_PDFSetEllipse_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Lormevik.Reader.GLView __this = global::Java.Lang.Object.GetObject<global::Com.Lormevik.Reader.GLView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.PDFSetEllipse (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lormevik.reader']/class[@name='GLView']/method[@name='PDFSetEllipse' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("PDFSetEllipse", "(I)V", "GetPDFSetEllipse_IHandler")]
		public virtual unsafe void PDFSetEllipse (int p0)
		{
			// Single int argument for Java's PDFSetEllipse(int).
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("PDFSetEllipse.(I)V", this, __args);
		}

		/// <summary>
		/// Delegate cache for Java calls to PDFSetInk.
		/// </summary>
		static Delegate cb_PDFSetInk_I;
#pragma warning disable 0169
		static Delegate GetPDFSetInk_IHandler ()
		{
			if (cb_PDFSetInk_I == null)
				cb_PDFSetInk_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_PDFSetInk_I);
			return cb_PDFSetInk_I;
		}

		/// <summary>
		/// Passes the int from Java unchanged to the managed PDFSetInk.
		/// </summary>
		static void n_PDFSetInk_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Lormevik.Reader.GLView __this = global::Java.Lang.Object.GetObject<global::Com.Lormevik.Reader.GLView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.PDFSetInk (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lormevik.reader']/class[@name='GLView']/method[@name='PDFSetInk' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("PDFSetInk", "(I)V", "GetPDFSetInk_IHandler")]
		public virtual unsafe void PDFSetInk (int p0)
		{
			// Single int argument for Java's PDFSetInk(int).
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("PDFSetInk.(I)V", this, __args);
		}

		/// <summary>
		/// Delegate cache for Java calls to PDFSetLine.
		/// </summary>
		static Delegate cb_PDFSetLine_I;
#pragma warning disable 0169
		static Delegate GetPDFSetLine_IHandler ()
		{
			if (cb_PDFSetLine_I == null)
				cb_PDFSetLine_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_PDFSetLine_I);
			return cb_PDFSetLine_I;
		}

		/// <summary>
		/// Passes the int from Java unchanged to the managed PDFSetLine.
		/// </summary>
		static void n_PDFSetLine_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Lormevik.Reader.GLView __this = global::Java.Lang.Object.GetObject<global::Com.Lormevik.Reader.GLView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.PDFSetLine (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lormevik.reader']/class[@name='GLView']/method[@name='PDFSetLine' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("PDFSetLine", "(I)V", "GetPDFSetLine_IHandler")]
		public virtual unsafe void PDFSetLine (int p0)
		{
			// Single int argument for Java's PDFSetLine(int).
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("PDFSetLine.(I)V", this, __args);
		}

		/// <summary>
		/// Delegate cache for Java calls to PDFSetNote.
		/// </summary>
		static Delegate cb_PDFSetNote_I;
#pragma warning disable 0169
		static Delegate GetPDFSetNote_IHandler ()
		{
			if (cb_PDFSetNote_I == null)
				cb_PDFSetNote_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_PDFSetNote_I);
			return cb_PDFSetNote_I;
		}

		/// <summary>
		/// Passes the int from Java unchanged to the managed PDFSetNote.
		/// </summary>
		static void n_PDFSetNote_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Lormevik.Reader.GLView __this = global::Java.Lang.Object.GetObject<global::Com.Lormevik.Reader.GLView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.PDFSetNote (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lormevik.reader']/class[@name='GLView']/method[@name='PDFSetNote' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("PDFSetNote", "(I)V", "GetPDFSetNote_IHandler")]
		public virtual unsafe void PDFSetNote (int p0)
		{
			// Single int argument for Java's PDFSetNote(int).
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("PDFSetNote.(I)V", this, __args);
		}

		/// <summary>
		/// Delegate cache for Java calls to PDFSetRect.
		/// </summary>
		static Delegate cb_PDFSetRect_I;
#pragma warning disable 0169
		static Delegate GetPDFSetRect_IHandler ()
		{
			if (cb_PDFSetRect_I == null)
				cb_PDFSetRect_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_PDFSetRect_I);
			return cb_PDFSetRect_I;
		}

		/// <summary>
		/// Passes the int from Java unchanged to the managed PDFSetRect.
		/// </summary>
		static void n_PDFSetRect_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Lormevik.Reader.GLView __this = global::Java.Lang.Object.GetObject<global::Com.Lormevik.Reader.GLView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.PDFSetRect (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lormevik.reader']/class[@name='GLView']/method[@name='PDFSetRect' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("PDFSetRect", "(I)V", "GetPDFSetRect_IHandler")]
		public virtual unsafe void PDFSetRect (int p0)
		{
			// Single int argument for Java's PDFSetRect(int).
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("PDFSetRect.(I)V", this, __args);
		}

		/// <summary>
		/// Delegate cache for Java calls to PDFSetSelMarkup. Unlike the other setters, its
		/// signature (I)Z returns a boolean.
		/// </summary>
		static Delegate cb_PDFSetSelMarkup_I;
#pragma warning disable 0169
		static Delegate GetPDFSetSelMarkup_IHandler ()
		{
			if (cb_PDFSetSelMarkup_I == null)
				cb_PDFSetSelMarkup_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_Z) n_PDFSetSelMarkup_I);
			return cb_PDFSetSelMarkup_I;
		}

		/// <summary>
		/// Returns the managed PDFSetSelMarkup result to Java as its boolean.
		/// </summary>
		static bool n_PDFSetSelMarkup_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Lormevik.Reader.GLView __this = global::Java.Lang.Object.GetObject<global::Com.Lormevik.Reader.GLView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.PDFSetSelMarkup (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lormevik.reader']/class[@name='GLView']/method[@name='PDFSetSelMarkup' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("PDFSetSelMarkup", "(I)Z", "GetPDFSetSelMarkup_IHandler")]
		public virtual unsafe bool PDFSetSelMarkup (int p0)
		{
			// Sends the int and returns Java's boolean result from PDFSetSelMarkup(int).
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			return _members.InstanceMethods.InvokeVirtualBooleanMethod ("PDFSetSelMarkup.(I)Z", this, __args);
		}

		/// <summary>
		/// Delegate cache for Java calls to PDFSetSelect, which takes no argument, unlike the other
		/// PDFSet members that take an int.
		/// </summary>
		static Delegate cb_PDFSetSelect;
#pragma warning disable 0169
		static Delegate GetPDFSetSelectHandler ()
		{
			if (cb_PDFSetSelect == null)
				cb_PDFSetSelect = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_PDFSetSelect);
			return cb_PDFSetSelect;
		}

		/// <summary>
		/// Resolves the peer and dispatches to the managed PDFSetSelect.
		/// </summary>
		static void n_PDFSetSelect (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Lormevik.Reader.GLView __this = global::Java.Lang.Object.GetObject<global::Com.Lormevik.Reader.GLView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.PDFSetSelect ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lormevik.reader']/class[@name='GLView']/method[@name='PDFSetSelect' and count(parameter)=0]"
		[global::Android.Runtime.Register ("PDFSetSelect", "()V", "GetPDFSetSelectHandler")]
		public virtual unsafe void PDFSetSelect ()
		{
			// Parameterless void forward to Java's PDFSetSelect().
			_members.InstanceMethods.InvokeVirtualVoidMethod ("PDFSetSelect.()V", this, null);
		}

		/// <summary>
		/// Delegate cache for Java calls to PDFSetStamp.
		/// </summary>
		static Delegate cb_PDFSetStamp_I;
#pragma warning disable 0169
		static Delegate GetPDFSetStamp_IHandler ()
		{
			if (cb_PDFSetStamp_I == null)
				cb_PDFSetStamp_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_PDFSetStamp_I);
			return cb_PDFSetStamp_I;
		}

		/// <summary>
		/// Passes the int from Java unchanged to the managed PDFSetStamp.
		/// </summary>
		static void n_PDFSetStamp_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Lormevik.Reader.GLView __this = global::Java.Lang.Object.GetObject<global::Com.Lormevik.Reader.GLView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.PDFSetStamp (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lormevik.reader']/class[@name='GLView']/method[@name='PDFSetStamp' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("PDFSetStamp", "(I)V", "GetPDFSetStamp_IHandler")]
		public virtual unsafe void PDFSetStamp (int p0)
		{
			// Single int argument for Java's PDFSetStamp(int).
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("PDFSetStamp.(I)V", this, __args);
		}

		/// <summary>
		/// Delegate cache for Java calls to PDFSetView.
		/// </summary>
		static Delegate cb_PDFSetView_I;
#pragma warning disable 0169
		static Delegate GetPDFSetView_IHandler ()
		{
			if (cb_PDFSetView_I == null)
				cb_PDFSetView_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_PDFSetView_I);
			return cb_PDFSetView_I;
		}

		/// <summary>
		/// Passes the int from Java unchanged to the managed PDFSetView.
		/// </summary>
		static void n_PDFSetView_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Lormevik.Reader.GLView __this = global::Java.Lang.Object.GetObject<global::Com.Lormevik.Reader.GLView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.PDFSetView (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lormevik.reader']/class[@name='GLView']/method[@name='PDFSetView' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("PDFSetView", "(I)V", "GetPDFSetView_IHandler")]
		public virtual unsafe void PDFSetView (int p0)
		{
			// Single int argument for Java's PDFSetView(int).
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("PDFSetView.(I)V", this, __args);
		}

		/// <summary>
		/// Delegate cache for Java calls to PDFUndo.
		/// </summary>
		static Delegate cb_PDFUndo;
#pragma warning disable 0169
		static Delegate GetPDFUndoHandler ()
		{
			if (cb_PDFUndo == null)
				cb_PDFUndo = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_PDFUndo);
			return cb_PDFUndo;
		}

		/// <summary>
		/// Resolves the peer and dispatches to the managed PDFUndo.
		/// </summary>
		static void n_PDFUndo (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Lormevik.Reader.GLView __this = global::Java.Lang.Object.GetObject<global::Com.Lormevik.Reader.GLView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.PDFUndo ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lormevik.reader']/class[@name='GLView']/method[@name='PDFUndo' and count(parameter)=0]"
		[global::Android.Runtime.Register ("PDFUndo", "()V", "GetPDFUndoHandler")]
		public virtual unsafe void PDFUndo ()
		{
			// Parameterless void forward to Java's PDFUndo().
			_members.InstanceMethods.InvokeVirtualVoidMethod ("PDFUndo.()V", this, null);
		}

		/// <summary>
		/// Delegate cache for Java calls to PDFUpdateCurrPage.
		/// </summary>
		static Delegate cb_PDFUpdateCurrPage;
#pragma warning disable 0169
		static Delegate GetPDFUpdateCurrPageHandler ()
		{
			if (cb_PDFUpdateCurrPage == null)
				cb_PDFUpdateCurrPage = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_PDFUpdateCurrPage);
			return cb_PDFUpdateCurrPage;
		}

		/// <summary>
		/// Resolves the peer and dispatches to the managed PDFUpdateCurrPage.
		/// </summary>
		static void n_PDFUpdateCurrPage (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Lormevik.Reader.GLView __this = global::Java.Lang.Object.GetObject<global::Com.Lormevik.Reader.GLView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.PDFUpdateCurrPage ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lormevik.reader']/class[@name='GLView']/method[@name='PDFUpdateCurrPage' and count(parameter)=0]"
		[global::Android.Runtime.Register ("PDFUpdateCurrPage", "()V", "GetPDFUpdateCurrPageHandler")]
		public virtual unsafe void PDFUpdateCurrPage ()
		{
			// Parameterless void forward to Java's PDFUpdateCurrPage().
			_members.InstanceMethods.InvokeVirtualVoidMethod ("PDFUpdateCurrPage.()V", this, null);
		}

		/// <summary>
		/// Delegate cache for Java calls to drawLayer. The Java name is lower-case while the C#
		/// member is DrawLayer, and the field keeps the Java spelling.
		/// </summary>
		static Delegate cb_drawLayer_Landroid_graphics_Canvas_;
#pragma warning disable 0169
		static Delegate GetDrawLayer_Landroid_graphics_Canvas_Handler ()
		{
			if (cb_drawLayer_Landroid_graphics_Canvas_ == null)
				cb_drawLayer_Landroid_graphics_Canvas_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_DrawLayer_Landroid_graphics_Canvas_);
			return cb_drawLayer_Landroid_graphics_Canvas_;
		}

		/// <summary>
		/// Wraps the Canvas reference without taking ownership and calls the virtual DrawLayer.
		/// </summary>
		static void n_DrawLayer_Landroid_graphics_Canvas_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Lormevik.Reader.GLView __this = global::Java.Lang.Object.GetObject<global::Com.Lormevik.Reader.GLView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Graphics.Canvas? p0 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Canvas> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.DrawLayer (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lormevik.reader']/class[@name='GLView']/method[@name='drawLayer' and count(parameter)=1 and parameter[1][@type='android.graphics.Canvas']]"
		[global::Android.Runtime.Register ("drawLayer", "(Landroid/graphics/Canvas;)V", "GetDrawLayer_Landroid_graphics_Canvas_Handler")]
		public virtual unsafe void DrawLayer (global::Android.Graphics.Canvas? p0)
		{
			// Passes the Canvas handle, or zero for null, and keeps the wrapper alive through the
			// call.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// The encoded name must use the Java spelling "drawLayer", because JNI method
				// lookup is case-sensitive.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("drawLayer.(Landroid/graphics/Canvas;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Delegate cache for Java calls to setReadOnly.
		/// </summary>
		static Delegate cb_setReadOnly_Z;
#pragma warning disable 0169
		static Delegate GetSetReadOnly_ZHandler ()
		{
			if (cb_setReadOnly_Z == null)
				cb_setReadOnly_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetReadOnly_Z);
			return cb_setReadOnly_Z;
		}

		/// <summary>
		/// The Java boolean arrives as a C# bool and is passed on to the virtual SetReadOnly.
		/// </summary>
		static void n_SetReadOnly_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Lormevik.Reader.GLView __this = global::Java.Lang.Object.GetObject<global::Com.Lormevik.Reader.GLView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetReadOnly (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lormevik.reader']/class[@name='GLView']/method[@name='setReadOnly' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[global::Android.Runtime.Register ("setReadOnly", "(Z)V", "GetSetReadOnly_ZHandler")]
		public virtual unsafe void SetReadOnly (bool p0)
		{
			// Single boolean argument for Java's setReadOnly(boolean).
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("setReadOnly.(Z)V", this, __args);
		}

		/// <summary>
		/// Delegate cache for Java calls to toPDFRect, which both takes and returns a float array.
		/// </summary>
		static Delegate cb_toPDFRect_arrayF;
#pragma warning disable 0169
		static Delegate GetToPDFRect_arrayFHandler ()
		{
			if (cb_toPDFRect_arrayF == null)
				cb_toPDFRect_arrayF = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_ToPDFRect_arrayF);
			return cb_toPDFRect_arrayF;
		}

		/// <summary>
		/// Handles Java calling toPDFRect on a managed peer. It copies the incoming Java array into
		/// a managed one, calls the override, turns the managed result into a new Java array, then
		/// copies any changes to p0 back into the caller's Java array.
		/// </summary>
		static IntPtr n_ToPDFRect_arrayF (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Lormevik.Reader.GLView __this = global::Java.Lang.Object.GetObject<global::Com.Lormevik.Reader.GLView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// GetArray makes a managed copy. Without the later CopyArray, writes the override
			// makes to p0 would never reach the Java array.
			float[]? p0 = (float[]?) global::Android.Runtime.JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (float));
			var __ret = __this.ToPDFRect (p0);
			// Allocates the Java array that is returned to the caller as a local reference, which
			// Java then owns.
			var __rsval = global::Android.Runtime.JNIEnv.NewArray (__ret);
			// Copies back only for a non-null input, since a null Java argument gives no array to
			// write into.
			if (p0 != null)
				global::Android.Runtime.JNIEnv.CopyArray (p0, native_p0);
			return __rsval;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lormevik.reader']/class[@name='GLView']/method[@name='toPDFRect' and count(parameter)=1 and parameter[1][@type='float[]']]"
		[global::Android.Runtime.Register ("toPDFRect", "([F)[F", "GetToPDFRect_arrayFHandler")]
		public virtual unsafe float[] ToPDFRect (float[]? p0)
		{
			// Copies p0 into a new Java float array local reference, which this method owns.
			nint native_p0 = global::Android.Runtime.JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// Java's toPDFRect receives the copy, not p0 itself, so any edits it makes exist
				// only in the Java array until they are copied back.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("toPDFRect.([F)[F", this, __args);
				// The returned Java array's local reference is transferred to GetArray. GetArray
				// builds a new managed float[] from it and releases the reference.
				return (float[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (float));
			} finally {
				// Example: with p0 = {1, 2, 3, 4}, if Java sets element 0 to 5, CopyArray writes 5
				// back into p0[0] before the method returns, so p0 acts as an in-out argument. The
				// local reference is deleted only after that copy.
				if (p0 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p0, p0);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				}
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.lormevik.reader']/class[@name='GLView']/interface[@name='GLView.IPopupShow']"
		[global::Android.Runtime.Register ("com/lormevik/reader/GLView$IPopupShow", "", "Com.Lormevik.Reader.GLView/IPopupShowInvoker")]
		protected internal interface IPopupShow : IJavaObject, IDisposable, IJavaPeerable {

			// Metadata.xml XPath method reference: path="/api/package[@name='com.lormevik.reader']/class[@name='GLView']/interface[@name='GLView.IPopupShow']/method[@name='OnPopupCombo' and count(parameter)=0]"
			[global::Android.Runtime.Register ("OnPopupCombo", "()V", "GetOnPopupComboHandler:Com.Lormevik.Reader.GLView/IPopupShowInvoker, SelmeRia-Xamarin")]
			void OnPopupCombo ();

			// Metadata.xml XPath method reference: path="/api/package[@name='com.lormevik.reader']/class[@name='GLView']/interface[@name='GLView.IPopupShow']/method[@name='OnPopupEdit' and count(parameter)=0]"
			[global::Android.Runtime.Register ("OnPopupEdit", "()V", "GetOnPopupEditHandler:Com.Lormevik.Reader.GLView/IPopupShowInvoker, SelmeRia-Xamarin")]
			void OnPopupEdit ();

		}

		/// <summary>
		/// Used when a Java object implementing GLView$IPopupShow has no managed implementation. It
		/// wraps that object and forwards both interface methods to it through JNI method IDs.
		/// </summary>
		[global::Android.Runtime.Register ("com/lormevik/reader/GLView$IPopupShow", DoNotGenerateAcw=true)]
		internal class IPopupShowInvoker : global::Java.Lang.Object, global::Com.Lormevik.Reader.GLView.IPopupShow {

			/// <summary>
			/// Per-instance global reference to the wrapped object's runtime class, not to the
			/// IPopupShow interface. Inside this class it hides the outer GLView.class_ref.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// Returns the existing peer for the handle or creates one. transfer decides whether
			/// that peer takes ownership of the handle.
			/// </summary>
			public static IPopupShow GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IPopupShow> (handle, transfer)!;
			}

			/// <summary>
			/// Runs as the argument to the base constructor, so a handle that does not implement
			/// IPopupShow is rejected before any peer is built. The exception message names the
			/// actual Java class and the expected interface.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
								JNIEnv.GetClassNameFromInstance (handle), "com.lormevik.reader.GLView.IPopupShow"));
				return handle;
			}

			/// <summary>
			/// Releases the global class reference that the constructor took. Zeroing it afterwards
			/// makes a second Dispose skip the delete instead of freeing the same reference twice.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// Validates the handle, then pins the object's concrete class for the lifetime of the
			/// invoker.
			/// </summary>
			public IPopupShowInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// GetObjectClass returns a local reference. It is promoted to a global one so it
				// stays valid across calls and threads, and the local one is deleted at once.
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Delegate cache for Java calls to OnPopupCombo on a managed object that implements
			/// IPopupShow.
			/// </summary>
			static Delegate cb_OnPopupCombo;
#pragma warning disable 0169
			static Delegate GetOnPopupComboHandler ()
			{
				if (cb_OnPopupCombo == null)
					cb_OnPopupCombo = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnPopupCombo);
				return cb_OnPopupCombo;
			}

			/// <summary>
			/// Resolves the managed implementation as the interface and calls its OnPopupCombo.
			/// </summary>
			static void n_OnPopupCombo (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Lormevik.Reader.GLView.IPopupShow __this = global::Java.Lang.Object.GetObject<global::Com.Lormevik.Reader.GLView.IPopupShow> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				__this.OnPopupCombo ();
			}
#pragma warning restore 0169

			/// <summary>
			/// Method ID cached per invoker. It stays zero until the first call looks it up.
			/// </summary>
			IntPtr id_OnPopupCombo;
			public void OnPopupCombo ()
			{
				// The ID comes from the object's concrete class, so it is valid for this instance.
				// Later calls skip the lookup.
				if (id_OnPopupCombo == IntPtr.Zero)
					id_OnPopupCombo = JNIEnv.GetMethodID (class_ref, "OnPopupCombo", "()V");
				// CallVoidMethod dispatches virtually, so the Java object's own OnPopupCombo
				// implementation runs.
				JNIEnv.CallVoidMethod (Handle, id_OnPopupCombo);
			}

			/// <summary>
			/// Delegate cache for Java calls to OnPopupEdit on a managed implementation.
			/// </summary>
			static Delegate cb_OnPopupEdit;
#pragma warning disable 0169
			static Delegate GetOnPopupEditHandler ()
			{
				if (cb_OnPopupEdit == null)
					cb_OnPopupEdit = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnPopupEdit);
				return cb_OnPopupEdit;
			}

			/// <summary>
			/// Resolves the managed implementation as the interface and calls its OnPopupEdit.
			/// </summary>
			static void n_OnPopupEdit (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Lormevik.Reader.GLView.IPopupShow __this = global::Java.Lang.Object.GetObject<global::Com.Lormevik.Reader.GLView.IPopupShow> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				__this.OnPopupEdit ();
			}
#pragma warning restore 0169

			/// <summary>
			/// Method ID for OnPopupEdit, cached per invoker in the same way as id_OnPopupCombo.
			/// </summary>
			IntPtr id_OnPopupEdit;
			public void OnPopupEdit ()
			{
				// Looks the ID up on the first call only, against the wrapped object's concrete
				// class.
				if (id_OnPopupEdit == IntPtr.Zero)
					id_OnPopupEdit = JNIEnv.GetMethodID (class_ref, "OnPopupEdit", "()V");
				// Virtual JNI call into the Java object's OnPopupEdit.
				JNIEnv.CallVoidMethod (Handle, id_OnPopupEdit);
			}

			/// <summary>
			/// Static members keyed to the interface class GLView$IPopupShow. Validate uses it for
			/// the instance-of check.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/lormevik/reader/GLView$IPopupShow", typeof (IPopupShowInvoker));
			/// <summary>
			/// Handle of the interface class, as distinct from the per-instance class_ref of the
			/// concrete class.
			/// </summary>
			static IntPtr java_class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Gives the runtime the interface's member table for this invoker.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Unlike GLView, this returns the per-instance concrete class, because the invoker has
			/// no Java class of its own.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			/// <summary>
			/// Reports IPopupShowInvoker as the managed type at which dispatch stops.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

		}
	}
}
