// Stand-in for the java.lang classes of Mono.Android that the parts call.
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    public class Object : IJavaObject, IJavaPeerable
    {
        static long lastHandle;

        /// <summary>
        /// The handle is a counter value unique in the process, not a JNI reference to a newly made
        /// Java object as in Mono.Android.
        /// </summary>
        public Object() { Handle = NewHandle(); }

        public Object(IntPtr handle, JniHandleOwnership transfer) { Handle = handle; }

        internal static IntPtr NewHandle() => (IntPtr)System.Threading.Interlocked.Increment(ref lastHandle);

        /// <summary>Zero once disposed, like a released Java peer.</summary>
        public IntPtr Handle { get; private set; }

        public virtual JniPeerMembers JniPeerMembers => null;

        protected virtual IntPtr ThresholdClass => IntPtr.Zero;

        protected virtual Type ThresholdType => GetType();

        public Class Class => new Class(GetType());

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer) { Handle = value; }

        /// <summary>No Java side exists, so a handle never maps to a peer.</summary>
        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject => null;

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject => null;

        public void Dispose()
        {
            Dispose(true);
            Handle = IntPtr.Zero;
        }

        protected virtual void Dispose(bool disposing) { }
    }

    /// <summary>Wraps a managed value handed out as a Java object (Bundle values, Java strings).</summary>
    public class String : Object, ICharSequence
    {
        readonly object value;

        internal String(object value) { this.value = value; }

        internal object Value => value;

        public override string ToString() => value?.ToString();
    }

    public interface ICharSequence : IJavaObject { }

    public class Class : Object
    {
        readonly Type type;

        internal Class(Type type) { this.type = type; }

        /// <summary>Finds a static field or property of the managed peer by its Java or .NET name.</summary>
        public Reflect.Field GetDeclaredField(string name)
        {
            // IgnoreCase makes the match case-insensitive, unlike Java's getDeclaredField, which
            // needs the exact name.
            const System.Reflection.BindingFlags all = System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Instance
                | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.IgnoreCase;
            var member = (System.Reflection.MemberInfo)type.GetField(name, all) ?? type.GetProperty(name, all);
            if (member == null)
                throw new NoSuchFieldException(name);
            return new Reflect.Field(member);
        }
    }

    public static class JavaSystem
    {
        public static long CurrentTimeMillis() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }

    public class Throwable : System.Exception, IJavaObject, IJavaPeerable
    {
        public Throwable() { }

        public Throwable(string message) : base(message) { }

        /// <summary>
        /// Always zero here; a real Throwable has a Java peer.
        /// </summary>
        public IntPtr Handle => IntPtr.Zero;

        public string LocalizedMessage => Message;

        public void PrintStackTrace() => Android.App.AndroidHost.Log.WriteLine(ToString());

        public void Dispose() { }
    }

    public class ReflectiveOperationException : Throwable
    {
        public ReflectiveOperationException(string message) : base(message) { }
    }

    public class NoSuchFieldException : ReflectiveOperationException
    {
        public NoSuchFieldException(string message) : base(message) { }
    }

    public class IllegalAccessException : ReflectiveOperationException
    {
        public IllegalAccessException(string message) : base(message) { }
    }

    public class IllegalStateException : Throwable
    {
        public IllegalStateException(string message) : base(message) { }
    }
}

namespace Java.Lang.Reflect
{
    public class Field : Object
    {
        readonly System.Reflection.MemberInfo member;

        internal Field(System.Reflection.MemberInfo member) { this.member = member; }

        /// <summary>
        /// Stored but not checked by Set here, whereas Java refuses access to a private field
        /// unless it is made accessible.
        /// </summary>
        public bool Accessible { get; set; }

        /// <summary>A read-only member cannot be replaced: IllegalAccessException, as Java gives for a final field.</summary>
        public void Set(Object obj, Object value)
        {
            if (member is System.Reflection.FieldInfo f && !f.IsInitOnly && !f.IsLiteral)
                f.SetValue(obj, value);
            else if (member is System.Reflection.PropertyInfo p && p.CanWrite)
                p.SetValue(obj, value);
            else
                throw new IllegalAccessException(member.Name);
        }
    }
}
