/*
 * Connects the explorer view to its web view and to connectivity state. JSON strings passed to
 * HybridWView's registered action are deserialized into ShowProductArg and broadcast on
 * MessagingCenter as "ShowProduct". The reload button copies IsInternetAvailable into HasInternet.
 * Dispose removes the handler that the constructor attached.
 */
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PelriRia.Mobile.ViewModels;
using PelriRia.Mobile.ViewModels.Parameters;
using PelriRia.MobileApp.Catalog;
using RalvaLio.CustomRenderers;

namespace RalvaLio.Pages.PageContent
{
    public partial class ExplorerPageContentView
    {
        /// <summary>
        /// This is a direct cast, so it throws if BindingContext is set to another type.
        /// </summary>
        public ExplorerViewModel ViewModel => (ExplorerViewModel) BindingContext;

        public ExplorerPageContentView()
        {
            InitializeComponent();

            HybridWView.RegisterAction((jsonVal) =>
            {
                var jData = JsonConvert.DeserializeObject<ShowProductArg>(jsonVal);

                MessagingCenter.Send<object, ShowProductArg>(this, "ShowProduct", jData);
            });

            NoConnectionView.ReloadButtonClickedEvent += NoConnectionViewOnReloadButtonClickedEvent;
        }

        public override void Dispose()
        {
            NoConnectionView.ReloadButtonClickedEvent -= NoConnectionViewOnReloadButtonClickedEvent;

            base.Dispose();
        }

        private void NoConnectionViewOnReloadButtonClickedEvent()
        {
            //Try to reload
            ViewModel.HasInternet = ViewModel.IsInternetAvailable;
            }
    }
}
