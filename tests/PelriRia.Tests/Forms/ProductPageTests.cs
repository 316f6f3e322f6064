using System.Linq;
using PelriRia.Mobile.ViewModels;
using PelriRia.MobileApp.Business.Products;
using RalvaLio.CustomControls;
using RalvaLio.Pages;
using Xunit;

namespace PelriRia.Tests.Forms
{
    [Collection("Mvx")]
    public class ProductPageTests
    {
        [Fact]
        public void ProductPageShowsTheTitleAndTheDescriptionWhichOpensInFull()
        {
            using var host = new FormsHost();
            var viewModel = FormsHost.ViewModel<SingleProductViewModel>();
            viewModel.Product = new ProductModel { Title = "The Quiet Harbour", Description = "A story of boats.", Author = "A. Writer" };

            var page = new ProductPage { BindingContext = viewModel };

            var shown = FormsHost.ShownTexts(page);
            Assert.Contains("The Quiet Harbour", shown);
            Assert.Contains("A story of boats.", shown);
            Assert.Contains("A. Writer", shown);

            var description = FormsHost.Tree(page).OfType<TextContentExpander>().Single();
            description.IsExpanded = true;

            Assert.Contains("A story of boats.", FormsHost.ShownTexts(description.Content));
        }
    }
}
