/*
 * Dialog page whose only code loads its XAML-defined layout through InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalvaLio.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RequestEmailDialog : ContentPage
    {
        public RequestEmailDialog()
        {
            InitializeComponent();
        }
    }
}
