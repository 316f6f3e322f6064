using RalvaLio.CustomControls;
using Xamarin.Forms;

namespace RalvaLio.Pages.PageContent
{
    public partial class ProductDescriptionContentView : BasePageContentView
    {
        // The named views that InitializeComponent (ProductDescriptionContentView.2) builds.
        private Grid MainGrid;
        private TextContentExpander HeaderExpander;
        private Label SizeLabel;

        /// <summary>
        /// The description shown when the header expander opens (ProductDescriptionContentView.4).
        /// </summary>
        private sealed class DescriptionTemplate
        {
            internal ProductDescriptionContentView root;

            internal object LoadDataTemplate() => root.CreateProductDescriptionTemplate().CreateContent();
        }

        /// <summary>
        /// One tile of the suggestions list (ProductDescriptionContentView.5).
        /// </summary>
        private sealed class SuggestionTemplate
        {
            internal ProductDescriptionContentView root;

            internal object LoadDataTemplate() => root.CreateSuggestionTemplate().CreateContent();
        }
    }
}
