// Binding of the Java class com/lormevik/reader/GLCanvas, as GLView.PDFOpen takes it, with the listener interface GLView implements (the PDF types it takes are in stubs/Com.Lormevik.Pdf).
using Android.Runtime;

namespace Com.Lormevik.Reader
{
	[Register ("com/lormevik/reader/GLCanvas", DoNotGenerateAcw=true)]
	public class GLCanvas : global::Java.Lang.Object
	{
		[Register ("com/lormevik/reader/GLCanvas$CanvasListener", "", "")]
		public interface ICanvasListener : IJavaObject
		{
		}
	}
}
