/*
 * Sets the main container's margin from the safe-area insets reported by the platform
 * IContainerViewBoundsService. On non-iOS platforms this happens once, in the constructor. On iOS
 * it happens in AlocateSize whenever the size changes, and landscape and portrait use different
 * insets. BusyChanged and Dispose are empty hooks that subclasses override.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using RalvaLio.PlatformServices;

namespace RalvaLio.Pages.PageContent
{
    public class BasePageContentView : ContentView, IDisposable
    {
        protected virtual View MainContainer { get; set; }
        protected int _overallBaseContainerMargin = 5;
        public BasePageContentView() 
        {
            // This only takes effect if MainContainer already returns a view while this base
            // constructor runs.
            if (DeviceInfo.Platform != DevicePlatform.iOS && MainContainer != null)
            {
                var safeInsets = DependencyService.Get<IContainerViewBoundsService>().GetSafeInsets();
                MainContainer.Margin = new Thickness(_overallBaseContainerMargin, safeInsets.Top, _overallBaseContainerMargin, safeInsets.Bottom);
            }
        }

        public virtual void AlocateSize(float height, float width, bool isLandScape)
        {
            // Returns early when the new size matches the current Height and Width, so the insets
            // are only fetched again on a real size change.
            if (Height == height && width == Width) return;

            if (DeviceInfo.Platform == DevicePlatform.iOS && MainContainer != null)
            {
                var safeInsets = DependencyService.Get<IContainerViewBoundsService>().GetSafeInsets();
                
                if (isLandScape)
                {
                    // When the left and right insets are both zero, the top and bottom insets
                    // stand in for the side ones.
                    bool hasNotches = (safeInsets.Left == 0 && safeInsets.Right == 0);
                    
                    double right, left, bottom;
                    double top = 0;

                    if (hasNotches)
                    {
                        // Example: new width 812, current Width 800, margin 5, top inset 44 gives
                        // right = -12 + 5 + 44 = 37.
                        right = (-1 * (width - Width) + _overallBaseContainerMargin + safeInsets.Top);
                        top = safeInsets.Bottom;
                        bottom = (Height - height + _overallBaseContainerMargin);
                    }
                    else
                    {
                        right = (-1 * (width - Width) + _overallBaseContainerMargin + safeInsets.Right);
                        top = safeInsets.Left;
                        bottom = (Height - height + _overallBaseContainerMargin);
                    }

                    // Thickness takes left, top, right, bottom, so the value held in `top` becomes
                    // the left margin, and the fixed margin becomes the top.
                    MainContainer.Margin = new Thickness(top, _overallBaseContainerMargin, right, bottom);
                }
                else
                {
                    MainContainer.Margin = new Thickness(_overallBaseContainerMargin, safeInsets.Top, _overallBaseContainerMargin, safeInsets.Bottom);
                }
            }
        }


        public virtual void BusyChanged(bool busyValue)
        {
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
        }

        public virtual void Dispose()
        {
        }
    }
}
