/*
 * Registers a one-way bindable string property on this partial content view, so a price label's
 * text can be bound from a source; its default is null.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RalvaLio.CustomControls;
using PelriRia.Mobile.ViewModels;

namespace RalvaLio.Pages.PageContent
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductDescriptionContentView : BasePageContentView
    {
        /// <summary>
        /// One-way mode lets values flow only from the bound source into the view. No
        /// property-changed callback is registered, so a new value is just stored and announced
        /// through change notification.
        /// </summary>
        public static readonly BindableProperty PriceLabelTextProperty = BindableProperty.Create(propertyName: "PriceLabelText",
                                                       returnType: typeof(string),
                                                       declaringType: typeof(ProductDescriptionContentView),
                                                       defaultValue: default(string),
                                                       defaultBindingMode: BindingMode.OneWay);
    }
}
