/*
 * Passes busy-state messages from SingleProductViewModel to the page's Header and lets callers set
 * the description view's price text. The handler is registered in the constructor and on each
 * appearance, then removed when the page hides or Cleanup is called.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PelriRia.Mobile.ViewModels;

namespace RalvaLio.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductPage : ContentPage
    {
        public ContentView ContainerView
        {
            get { return (ContentView)GetValue(ContainerViewProperty); }
            set { SetValue(ContainerViewProperty, value); }
        }
        public static readonly BindableProperty ContainerViewProperty =
           BindableProperty.Create("ContainerView", typeof(ContentView), typeof(ProductPage));

        public ProductPage()
        {
            InitializeComponent();
            SubscribeBusy();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            SubscribeBusy();
        }

        void SubscribeBusy()
        {
			// Removing any earlier handler first keeps just one per page, because the constructor
			// and OnAppearing both register it; without this, one message would reach Header
			// twice.
			MessagingCenter.Instance.Unsubscribe<SingleProductViewModel, bool>(this, "IsBusyChangedMessage");
			MessagingCenter.Instance.Subscribe<SingleProductViewModel, bool>(this, "IsBusyChangedMessage", (s, val) =>
			{
				Header.BusyChanged(val);
			});
        }

        protected override void OnDisappearing()
        {
            // Unsubscribes whenever the page hides; OnAppearing subscribes again on return.
            Cleanup();
            base.OnDisappearing();
        }

        public void Cleanup()
        {
			// Public, so the subscription can also be dropped before the page disappears.
			MessagingCenter.Instance.Unsubscribe<SingleProductViewModel, bool>(this, "IsBusyChangedMessage");
        }

        public void SetPriceLabel(string price)
        {
            ProductDescriptionView.PriceLabelText = price;
        }
    }
}
