/*
 * Renders DownloadProgressView on Android with a ProductDownloadProgressView, which is created
 * once when an element is first attached and then kept in step with the element's ProgressColor
 * and PercentageProgress. Property changes are applied on the main thread. The native view is
 * visible only while progress is nonzero and below 1, so it disappears both before a download
 * starts and once it completes.
 */
using System.ComponentModel;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using RalvaLio.CustomRenderers;

using PelriRia.MobileApp.Android.Utilities;
using PelriRia.MobileApp.AndroidBase.Controls;

using Android.Content;

[assembly: ExportRenderer(typeof(DownloadProgressView), typeof(PelriRia.MobileApp.Android.Controls.CustomRenderers.DownloadProgressViewRenderer))]

namespace PelriRia.MobileApp.Android.Controls.CustomRenderers
{
    public class DownloadProgressViewRenderer : ViewRenderer<DownloadProgressView, ProductDownloadProgressView>
    {
        public DownloadProgressViewRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<DownloadProgressView> e)
        {
            base.OnElementChanged(e);
            // ViewGroups skip their own drawing by default; turning that off lets the Invalidate
            // calls below redraw this view.
            SetWillNotDraw(false);
            
            // The native view is built only when no control exists yet, so a replacement element
            // reuses the existing progress view.
            if (e.NewElement != null && Control == null)
            {
                var spinKitView = new ProductDownloadProgressView(this.Context);
                // The colour is handed to the native view as a hex string.
                spinKitView.ProgressColor = e.NewElement.ProgressColor.ToHex();
                SetNativeControl(spinKitView);
            }
        }
        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            // Property changes may arrive off the UI thread, so all view updates are posted to the
            // main thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                Invalidate();
                if (Control != null)
                {
                    if (e.PropertyName == "ProgressColor")
                    {
                        Control.ProgressColor = Element.ProgressColor.ToHex();
                    }
                    else if (e.PropertyName == "PercentageProgress")
                    {
                        // Example: 0.4 is copied to the control and shown, 1.0 is copied but
                        // hidden, and 0 hides the view without changing the control's progress.
                        if (Element.PercentageProgress != 0)
                        {
                            // Progress is assigned only when it differs from the value the control
                            // already holds.
                            if (Control.Progress != Element.PercentageProgress)
                            {
                                Control.Progress = Element.PercentageProgress;
                            }

                            Control.Visibility = Control.Progress < 1 ? global::Android.Views.ViewStates.Visible : global::Android.Views.ViewStates.Invisible;
                        }
                        else
                        {
                            Control.Visibility = global::Android.Views.ViewStates.Invisible;
                        }
                    }

                    Control.Invalidate();
                }
            });
        }
    }
}
