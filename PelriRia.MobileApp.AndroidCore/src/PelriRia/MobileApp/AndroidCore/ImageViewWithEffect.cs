/*
 * Builds the view from a context alone and passes it to the base class.
 */
using Android.Content;

namespace PelriRia.MobileApp.AndroidCore
{
  public partial class ImageViewWithEffect
  {
    public ImageViewWithEffect(Context context) : base(context) {
    }
  }
}
