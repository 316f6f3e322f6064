// Stand-in for Java.Interop (JNI peer plumbing): with no Java VM every call does nothing and returns defaults.
using System;

namespace Java.Interop
{
    public interface IJavaPeerable : IDisposable { }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor)]
    public sealed class ExportAttribute : Attribute
    {
        public ExportAttribute() { }

        public ExportAttribute(string name) { Name = name; }

        public string Name { get; set; }
    }

    public struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle) { Handle = handle; }

        public IntPtr Handle { get; }
    }

    public struct JniArgumentValue
    {
        readonly long value;

        public JniArgumentValue(bool value) { this.value = value ? 1 : 0; }

        public JniArgumentValue(int value) { this.value = value; }

        public JniArgumentValue(float value) { this.value = BitConverter.SingleToInt32Bits(value); }

        public JniArgumentValue(IntPtr value) { this.value = (long)value; }
    }

    public class JniType
    {
        /// <summary>
        /// A default reference here, whereas the real property holds the Java class reference.
        /// </summary>
        public JniObjectReference PeerReference => default;
    }

    public class JniPeerMembers
    {
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            ManagedPeerType = managedPeerType;
            InstanceMethods = new JniInstanceMethods();
        }

        public JniType JniPeerType { get; } = new JniType();

        public Type ManagedPeerType { get; }

        public JniInstanceMethods InstanceMethods { get; }

        public sealed unsafe class JniInstanceMethods
        {
            /// <summary>Gives the new peer a handle of its own, as if the Java object were made.</summary>
            public JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters)
                => new JniObjectReference(Java.Lang.Object.NewHandle());

            /// <summary>
            /// Empty here; the real call runs the Java constructor.
            /// </summary>
            public void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters) { }

            /// <summary>
            /// Here this and the calls below do nothing and return false, 0 or a default reference;
            /// the real ones call the Java method.
            /// </summary>
            public void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { }

            public void InvokeNonvirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { }

            public bool InvokeVirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => false;

            public int InvokeVirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => 0;

            public JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
        }
    }
}
