// Stand-in for Android.Runtime (Mono.Android): JNI helpers that do nothing, binding attributes, resource id refresh.
using System;

namespace Android.Runtime
{
    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2,
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Constructor
        | AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { Name = name; }

        public RegisterAttribute(string name, string signature, string connector) : this(name)
        {
            Signature = signature;
            Connector = connector;
        }

        public string Name { get; }

        public string Signature { get; }

        public string Connector { get; }

        public bool DoNotGenerateAcw { get; set; }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }

    public class XAPeerMembers : Java.Interop.JniPeerMembers
    {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType) { }
    }

    public static class Extensions
    {
        public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject => (TResult)instance;
    }

    public static class JNINativeWrapper
    {
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }

    public static class JNIEnv
    {
        public static IntPtr NewString(string text) => IntPtr.Zero;

        public static IntPtr NewArray(float[] array) => IntPtr.Zero;

        public static Array GetArray(IntPtr array_ptr, JniHandleOwnership transfer, Type element_type) => null;

        public static void CopyArray(float[] src, IntPtr dest) { }

        public static void CopyArray(IntPtr src, float[] dest) { }

        public static IntPtr ToLocalJniHandle(IJavaObject value) => value?.Handle ?? IntPtr.Zero;

        public static void DeleteLocalRef(IntPtr jobject) { }

        public static void DeleteGlobalRef(IntPtr jobject) { }

        public static IntPtr NewGlobalRef(IntPtr jobject) => jobject;

        public static IntPtr GetObjectClass(IntPtr jobject) => IntPtr.Zero;

        public static IntPtr GetMethodID(IntPtr kls, string name, string signature) => IntPtr.Zero;

        public static bool IsInstanceOf(IntPtr obj, IntPtr clazz) => false;

        public static string GetClassNameFromInstance(IntPtr jobject) => null;

        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod) { }
    }

    public static class ResourceIdManager
    {
        /// <summary>Gives the non-constant ids of library Resource classes their app-wide values (see ResourceTable).</summary>
        public static void UpdateIdValues() => Content.Res.ResourceTable.Load();
    }
}
