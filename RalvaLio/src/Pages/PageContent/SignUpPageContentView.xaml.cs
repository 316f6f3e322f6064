/*
 * Builds the sign-up page content, showing the Apple sign-in button only on iOS 13 or later and
 * handing its Grid to the base class as the main container, while sizing and measuring defer to
 * the base.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalvaLio.Pages.PageContent
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SignUpPageContentView : BasePageContentView
    {
        protected override View MainContainer
        {
            get { return ParentContainer; }
            // Assigning any view that is not a Grid throws InvalidCastException.
            set { ParentContainer = (Grid)value; }
        }

        public SignUpPageContentView()
        {
            InitializeComponent();
            // For example, iOS 12.4 has Major 12, so the button is hidden; Android hides it too.
            if (DeviceInfo.Platform != DevicePlatform.iOS || (DeviceInfo.Platform == DevicePlatform.iOS && DeviceInfo.Version.Major < 13))
            {
                AppleSigninButton.IsVisible = false;
            }
        }

        public override void AlocateSize(float height, float width, bool isLandScape)
        {
            base.AlocateSize(height, width, isLandScape);
        }

        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
        {
            return base.OnMeasure(widthConstraint, heightConstraint);
        }
    }
}
