using RalvaLio.CustomControls;
using Xamarin.Forms;

namespace RalvaLio.Pages.PageContent
{
    public partial class ProductDescriptionContentView : BasePageContentView
    {
        // The named views that InitializeComponent (ProductDescriptionContentView.Layout) builds.
        private Grid MainGrid;
        private TextContentExpander HeaderExpander;
        private Label SizeLabel;

        /// <summary>
        /// The description shown when the header expander opens (ProductDescriptionContentView.Description).
        /// </summary>
        private sealed class DescriptionTemplate
        {
            internal ProductDescriptionContentView root;

            internal object LoadDataTemplate() => root.CreateProductDescriptionTemplate().CreateContent();
        }

        /// <summary>
        /// One tile of the suggestions list (ProductDescriptionContentView.Suggestions).
        /// </summary>
        private sealed class SuggestionTemplate
        {
            internal ProductDescriptionContentView root;

            internal object LoadDataTemplate() => root.CreateSuggestionTemplate().CreateContent();
        }
    }
}
