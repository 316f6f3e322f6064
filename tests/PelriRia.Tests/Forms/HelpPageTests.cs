using System.Linq;
using PelriRia.Mobile.ViewModels;
using RalvaLio.CustomControls;
using RalvaLio.Pages;
using Xamarin.Essentials;
using Xunit;
using FaqTexts = RalvaLio.Resources.Texts;

namespace PelriRia.Tests.Forms
{
    [Collection("Mvx")]
    public class HelpPageTests
    {
        [Fact]
        public void HelpPageShowsTheVersionAndTheFaqSectionsAndAnOpenedEntryShowsItsAnswer()
        {
            using var host = new FormsHost();

            var page = new HelpPage { BindingContext = FormsHost.ViewModel<HelpViewModel>() };

            var shown = FormsHost.ShownTexts(page);
            Assert.Contains(VersionTracking.CurrentVersion, shown);
            Assert.Contains(FaqTexts.AppName, shown);
            Assert.Contains(FaqTexts.faqTitle1, shown);
            Assert.Contains(FaqTexts.faqTitle2, shown);
            Assert.Contains(FaqTexts.faqTitle3, shown);

            // One entry of each section: closed it shows only its question, opened its answer too.
            var entries = new[]
            {
                (section: FaqTexts.faqTitle1, question: FaqTexts.faqTitle1Step1Title, answer: FaqTexts.faqTitle1Step1Text1),
                (section: FaqTexts.faqTitle2, question: FaqTexts.faqTitle2Step2Title, answer: FaqTexts.faqTitle2Step2Text1Part2),
                (section: FaqTexts.faqTitle3, question: FaqTexts.faqTitle4Step1Text1Part1, answer: FaqTexts.faqTitle4Step1Text6),
            };
            var expanders = FormsHost.Tree(page).OfType<TextContentExpander>();
            foreach (var (section, question, answer) in entries)
            {
                expanders.Single(e => e.Text == section).IsExpanded = true;
                var entry = FormsHost.Tree(page).OfType<TextContentExpander>().Single(e => e.Text == question);
                Assert.DoesNotContain(answer, FormsHost.ShownTexts(entry));

                entry.IsExpanded = true;

                Assert.Contains(answer, FormsHost.ShownTexts(entry));
            }
        }
    }
}
