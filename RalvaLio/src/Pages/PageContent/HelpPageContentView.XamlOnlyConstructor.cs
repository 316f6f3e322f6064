/*
 * Gives the help page content view a parameterless constructor that builds its build-time-compiled
 * XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalvaLio.Pages.PageContent
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HelpPageContentView : BasePageContentView
    {
        public HelpPageContentView()
        {
            // Creates the controls declared in the paired XAML; without this call the view stays
            // empty.
            InitializeComponent();
        }
    }
}
