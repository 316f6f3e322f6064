// The binding generator's marshalling delegates (global namespace) that GLView's JNI callbacks are wrapped in: P = IntPtr, L = object reference, Z = bool, I = int, F = float, V = void.
using System;

delegate void _JniMarshal_PP_V(IntPtr jnienv, IntPtr klass);
delegate bool _JniMarshal_PP_Z(IntPtr jnienv, IntPtr klass);
delegate int _JniMarshal_PP_I(IntPtr jnienv, IntPtr klass);
delegate IntPtr _JniMarshal_PP_L(IntPtr jnienv, IntPtr klass);
delegate void _JniMarshal_PPI_V(IntPtr jnienv, IntPtr klass, int p0);
delegate bool _JniMarshal_PPI_Z(IntPtr jnienv, IntPtr klass, int p0);
delegate void _JniMarshal_PPZ_V(IntPtr jnienv, IntPtr klass, bool p0);
delegate void _JniMarshal_PPL_V(IntPtr jnienv, IntPtr klass, IntPtr p0);
delegate IntPtr _JniMarshal_PPL_L(IntPtr jnienv, IntPtr klass, IntPtr p0);
delegate void _JniMarshal_PPFFFFI_V(IntPtr jnienv, IntPtr klass, float p0, float p1, float p2, float p3, int p4);
delegate void _JniMarshal_PPLLLI_V(IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1, IntPtr p2, int p3);
