/*
 * Code-behind for a content view whose constructor builds its controls from the paired XAML
 * markup.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalvaLio.Pages.PageContent
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RequestEmailDialogContentView : BasePageContentView
    {

        public RequestEmailDialogContentView()
        {
            // This must run before any named element from the XAML is used, because it creates and
            // assigns them.
            InitializeComponent();
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
        }
    }
}
