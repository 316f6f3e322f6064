/*
 * Shows a product description with a bindable price label text and sets its main grid's margins
 * when sizes are allocated. Landscape sizing is left to the base view; portrait sizing reads
 * safe-area insets from a platform service.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RalvaLio.CustomControls;
using RalvaLio.PlatformServices;

namespace RalvaLio.Pages.PageContent
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ProductDescriptionContentView : BasePageContentView
	{
        public static readonly BindableProperty PriceLabelTextProperty =
            BindableProperty.Create(nameof(PriceLabelText), typeof(string), typeof(ProductDescriptionContentView));

        /// <summary>
        /// Setting this casts to Grid, so assigning any other View throws an InvalidCastException.
        /// </summary>
        protected override View MainContainer { get => MainGrid; set => MainGrid = (Grid)value; }

        public string PriceLabelText
        {
            get => (string)GetValue(PriceLabelTextProperty);
            set => SetValue(PriceLabelTextProperty, value);
        }

        public override void AlocateSize(float height, float width, bool isLandScape)
        {
            if (isLandScape)
            {
                base.AlocateSize(height, width, isLandScape);
                return;
            }

            // Phones use only the bottom inset, e.g. a bottom inset of 34 gives a margin of
            // 5,5,5,34; tablets drop the margin entirely.
            var safeInsets = DependencyService.Get<IContainerViewBoundsService>().GetSafeInsets();

            if (Device.Idiom == TargetIdiom.Tablet)
                MainContainer.Margin = new Thickness(0);
            else
                MainContainer.Margin = new Thickness(5, 5, 5, safeInsets.Bottom);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
        }
    }
}
