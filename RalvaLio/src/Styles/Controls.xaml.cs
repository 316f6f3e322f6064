/*
 * Backs a resource dictionary whose entries come from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalvaLio.Styles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Controls : ResourceDictionary
    {

        public Controls()
        {
            // Loads the XAML-defined entries; without this call the dictionary stays empty.
            InitializeComponent();
        }
    }
}
