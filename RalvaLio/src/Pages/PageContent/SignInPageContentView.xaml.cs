/*
 * Sign-in content view with a bindable flag for showing a button, a main container pinned to the
 * parent container, and an Apple sign-in button hidden everywhere but iOS 13 or later.
 */
using System;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalvaLio.Pages.PageContent
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SignInPageContentView : BasePageContentView
    {
        /// <summary>
        /// Defaults to false with one-way binding, so the flag stays off until it is bound or set.
        /// </summary>
        public static readonly BindableProperty CanDisplayButtonProperty =
            BindableProperty.Create(nameof(CanDisplayButton), typeof(bool), typeof(SignInPageContentView), false, BindingMode.OneWay);

        public bool CanDisplayButton
        {
            get { return (bool)GetValue(CanDisplayButtonProperty); }
            set { SetValue(CanDisplayButtonProperty, value); }
        }

        protected override View MainContainer
        {
            get
            {
                return ParentContainer;
            }
            set
            {
                // The incoming value is ignored; the base always gets ParentContainer, matching
                // the getter.
                base.MainContainer = ParentContainer;
            }
        }
        public SignInPageContentView()
        {
            InitializeComponent();

            // Example: iOS 12 has Major 12, which is below 13, so the button is hidden; Android
            // fails the first test and hides it too.
            if (DeviceInfo.Platform != DevicePlatform.iOS || (DeviceInfo.Platform == DevicePlatform.iOS && DeviceInfo.Version.Major < 13))
            {
                AppleSigninButton.IsVisible = false;
            }
        }

        public override void AlocateSize (float height, float width, bool isLandScape)
        {
            base.AlocateSize(height, width, isLandScape);
        }

        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
        {
            return base.OnMeasure(widthConstraint, heightConstraint);
        }
    }
}
