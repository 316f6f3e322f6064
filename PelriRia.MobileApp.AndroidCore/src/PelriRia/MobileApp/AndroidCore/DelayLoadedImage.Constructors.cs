using Android.Content;
using Android.Util;

namespace PelriRia.MobileApp.AndroidCore
{
  public partial class DelayLoadedImage
  {
    /// <summary>
    /// Both constructors mark the view initialized before BuildLayout, which fails while the state is
    /// below 1; the (Context, IAttributeSet) one lets layouts inflate it.
    /// </summary>
    public DelayLoadedImage(Context context) : base(context) {
      initializationState = 1;
      BuildLayout();
    }

    public DelayLoadedImage(Context context, IAttributeSet attrs) : base(context, attrs) {
      initializationState = 1;
      BuildLayout();
    }
  }
}
