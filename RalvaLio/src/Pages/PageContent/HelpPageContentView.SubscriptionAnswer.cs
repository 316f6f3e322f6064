/*
 * Builds a DataTemplate for the help page that yields one styled Label of formatted text: an
 * answer paragraph, then three tappable link lines. Each link's tap recognizer binds its Command
 * by name to a HelpViewModel command. The Label's binding context must therefore supply those
 * commands.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PelriRia.Mobile.ViewModels;
using RalvaLio.Resources;

namespace RalvaLio.Pages.PageContent
{
    public partial class HelpPageContentView : BasePageContentView
    {
        private DataTemplate CreateSubscriptionAnswerTemplate()
        {
            // The factory runs on every instantiation, so each created view gets its own Label,
            // spans and recognizers, with none shared.
            return new DataTemplate(() =>
            {
                var answerLabel = new Label
                {
                    Style = FindStyle("SimpleTextLabelStyle"),
                    Margin = new Thickness(0d, 5d, 0d, 0d)
                };

                var answerText = new FormattedString();
                answerText.Spans.Add(new Span { Text = Texts.faqTitle1Step3Text1 });
                // Newline spans put each link on its own line; the order of Add calls is the
                // display order.
                answerText.Spans.Add(new Span { Text = System.Environment.NewLine });

                var learnMoreSpan = new Span { Text = Texts.LearnMore, Style = FindStyle("LinkLabelStyle") };
                var learnMoreTap = new TapGestureRecognizer();
                // The path resolves against the binding context that the span and recognizer
                // inherit from the Label; if that context lacks the command, tapping does nothing.
                learnMoreTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(HelpViewModel.NavigateToURLCommand)));
                learnMoreTap.CommandParameter = "https://en.faq.example/Static/Faq#faq-2_subscription";
                learnMoreSpan.GestureRecognizers.Add(learnMoreTap);
                answerText.Spans.Add(learnMoreSpan);

                answerText.Spans.Add(new Span { Text = System.Environment.NewLine });

                var sellingConditionsSpan = new Span { Text = Texts.faqTitle1Step3Text2, Style = FindStyle("LinkLabelStyle") };
                var sellingConditionsTap = new TapGestureRecognizer();
                // No CommandParameter is set here or for the last link, so their commands receive
                // null.
                sellingConditionsTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(HelpViewModel.SellingConditionsLinkTapedCommand)));
                sellingConditionsSpan.GestureRecognizers.Add(sellingConditionsTap);
                answerText.Spans.Add(sellingConditionsSpan);

                answerText.Spans.Add(new Span { Text = System.Environment.NewLine });

                var personalDataSpan = new Span { Text = Texts.faqTitle1Step3Text3, Style = FindStyle("LinkLabelStyle") };
                var personalDataTap = new TapGestureRecognizer();
                personalDataTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(HelpViewModel.PersonalDataChartLinkTapedCommand)));
                personalDataSpan.GestureRecognizers.Add(personalDataTap);
                answerText.Spans.Add(personalDataSpan);

                answerLabel.FormattedText = answerText;
                return answerLabel;
            });
        }
    }
}
