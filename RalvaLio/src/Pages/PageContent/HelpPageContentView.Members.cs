using RalvaLio.CustomControls;
using RalvaLio.Resources;
using Xamarin.Forms;

namespace RalvaLio.Pages.PageContent
{
    public partial class HelpPageContentView : BasePageContentView
    {
        /// <summary>
        /// The accordion list that HelpPageContentView.AccountAnswers sizes for FaqElements; the
        /// page's XAML does not place it.
        /// </summary>
        private readonly CollectionView CollectionViewFaq = new CollectionView();

        private sealed partial class ContactSupportLabelTemplate
        {
            // Where the label looks for its styles after its own resources.
            internal object[] parentValues;
        }

        /// <summary>
        /// Gives the FAQ expanders whose templates are empty in the XAML their answers.
        /// </summary>
        private void WireFaqTemplates()
        {
            GeneralFAQExpander.ContentTemplate = new DataTemplate(CreateGeneralFaqSteps);

            var accountSteps = ((Grid)Account.Content).Children;
            ((TextContentExpander)accountSteps[0]).ContentTemplate = new DataTemplate(LoadDataTemplate);
            ((TextContentExpander)accountSteps[1]).ContentTemplate = new DataTemplate(LoadDataTemplate2);
            ((TextContentExpander)accountSteps[2]).ContentTemplate = new DataTemplate(LoadDataTemplate3);

            ((TextContentExpander)PriceInfo.Content).ContentTemplate =
                new DataTemplate(new ContactSupportLabelTemplate { parentValues = new object[] { this } }.LoadDataTemplate);
        }

        /// <summary>
        /// The general section: one sub-expander per question, its answer as content.
        /// </summary>
        private object CreateGeneralFaqSteps()
        {
            var steps = new StackLayout();
            steps.Children.Add(CreateFaqStep(Texts.faqTitle1Step1Title, CreateFaqTitle1Step1Template()));
            steps.Children.Add(CreateFaqStep(Texts.faqTitle1Step2Title, new DataTemplate(LoadFaqTitle1Step2Template)));
            steps.Children.Add(CreateFaqStep(Texts.faqTitle1Step3Title, CreateSubscriptionAnswerTemplate()));
            steps.Children.Add(CreateFaqStep(Texts.faqTitle1Step5Title, CreateFaqTitle1Step5Template()));
            steps.Children.Add(CreateFaqStep(Texts.faqTitle1Step6Title, CreateFaqTitle1Step6Template()));
            return steps;
        }

        private TextContentExpander CreateFaqStep(string question, DataTemplate answer) =>
            new TextContentExpander
            {
                Text = question,
                Style = FindStyle("SubHeadingExpanderStyle"),
                ContentTemplate = answer
            };
    }
}
