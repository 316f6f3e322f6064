using System.Linq;
using PelriRia.Mobile.ViewModels;
using PelriRia.MobileApp.Business.Products;
using RalvaLio.CustomControls;
using RalvaLio.Pages;
using RalvaLio.Pages.PageContent;
using Xamarin.Forms;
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

        [Fact]
        public void HeaderButtonsFollowTheBusyStateAfterThePageAppearsAgain()
        {
            using var host = new FormsHost();
            var viewModel = FormsHost.ViewModel<SingleProductViewModel>();
            viewModel.Product = new ProductModel { Title = "The Quiet Harbour" };
            var page = new ProductPage { BindingContext = viewModel };

            // Back from the reader: the page disappears, then appears again.
            page.SendAppearing();
            page.SendDisappearing();
            page.SendAppearing();
            MessagingCenter.Instance.Send(viewModel, "IsBusyChangedMessage", true);

            var header = FormsHost.Tree(page).OfType<ProductPageHeaderview>().Single();
            Assert.False(header.FindByName<ImageButton>("FavButton").IsEnabled);
        }
    }
}
