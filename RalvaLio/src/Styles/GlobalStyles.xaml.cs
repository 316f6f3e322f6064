/*
 * Code-behind for a resource dictionary whose entries come from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalvaLio.Styles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GlobalStyles : ResourceDictionary
    {
        public GlobalStyles()
        {
            // Adds the XAML entries; lookups before this find nothing.
            InitializeComponent();
        }
    }
}
