/*
 * Builds the help page view at runtime from its XAML markup, then binds the named grid, scroll
 * view and three expanders to the class's fields.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalvaLio.Pages.PageContent {
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("Pages/PageContent/HelpPageContentView.xaml")]
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class HelpPageContentView : BasePageContentView {
        void __InitComponentRuntime() {
            // Must run before the lookups below, because loading the markup creates the elements
            // and the name scope that FindByName searches.
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(global::RalvaLio.Pages.PageContent.HelpPageContentView));
            // A name missing from the XAML leaves its field null.
            MainGrid = this.FindByName<global::Xamarin.Forms.Grid>("MainGrid");
            ContentScrollView = this.FindByName<global::Xamarin.Forms.ScrollView>("ContentScrollView");
            GeneralFAQExpander = this.FindByName<global::RalvaLio.CustomControls.TextContentExpander>("GeneralFAQExpander");
            Account = this.FindByName<global::RalvaLio.CustomControls.TextContentExpander>("Account");
            PriceInfo = this.FindByName<global::RalvaLio.CustomControls.TextContentExpander>("PriceInfo");
        }
    }
}
