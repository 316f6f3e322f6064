/*
 * A header view whose four action buttons are switched off while a busy flag is set.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RalvaLio.CustomControls;

namespace RalvaLio.Pages.PageContent
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductPageHeaderview : BasePageContentView
    {
        public ProductPageHeaderview()
        {
            // This creates the named buttons, so it must run before BusyChanged uses them.
            InitializeComponent();
        }
        public void BusyChanged(bool busyValue)
        {
            // The chained assignment gives all four buttons the same value, so passing true
            // disables every one of them.
            this.FavButton.IsEnabled = this.SyncButton.IsEnabled = this.ReadButton.IsEnabled = this.OfflineButton.IsEnabled = !busyValue;
        }
    }
}
