/*
 * Code-behind that fills a resource dictionary from its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalvaLio.Styles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Fonts : ResourceDictionary
    {
        public Fonts()
        {
            // Without this call the dictionary stays empty.
            InitializeComponent();
        }
    }
}
