/*
 * Builds a data template that shows a product's HTML description as a tappable label, with its
 * text color looked up first in this view's resources and then in the application's. The label's
 * text and its tap command both bind through the BindingContext of the nearest
 * ProductDescriptionContentView ancestor rather than the label's own context.
 */
using System.ComponentModel;
using RalvaLio.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PelriRia.Mobile.ViewModels;

namespace RalvaLio.Pages.PageContent
{
    public partial class ProductDescriptionContentView : BasePageContentView
    {
        private DataTemplate CreateProductDescriptionTemplate()
        {
            return new DataTemplate(() =>
            {
                var descriptionLabel = new Label
                {
                    TextType = TextType.Html,
                    Margin = new Thickness(5),
                    FontSize = Device.GetNamedSize(NamedSize.Body, typeof(Label))
                };

                descriptionLabel.SetBinding(
                    Label.TextProperty,
                    new Binding(
                        "BindingContext.Product.Description",
                        source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestor, typeof(ProductDescriptionContentView))));

                // The color is read once, when the template creates each label; if the key is
                // missing or holds something other than a Color, the label keeps its default
                // color.
                if (TryFindResource("SecondaryTextColor", out var secondaryTextColor) && secondaryTextColor is Color color)
                {
                    descriptionLabel.TextColor = color;
                }

                var descriptionTap = new TapGestureRecognizer();
                descriptionTap.SetBinding(
                    TapGestureRecognizer.CommandProperty,
                    new Binding(
                        "BindingContext.OnProductDescriptionTapped",
                        source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestor, typeof(ProductDescriptionContentView))));
                descriptionLabel.GestureRecognizers.Add(descriptionTap);

                return descriptionLabel;
            });
        }

        private bool TryFindResource(string key, out object value)
        {
            // The view's own dictionary is checked first, so a key defined here overrides the
            // application-wide one.
            if (Resources != null && Resources.TryGetValue(key, out value))
            {
                return true;
            }

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return true;
            }

            // This is reached when neither dictionary has the key or there is no current
            // application.
            value = null;
            return false;
        }
    }
}
