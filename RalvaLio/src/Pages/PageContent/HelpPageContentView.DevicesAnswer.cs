/*
 * Builds a template whose label shows one FAQ text as a single-span formatted string, styling it
 * from the view's resources first and the application's second.
 */
namespace RalvaLio.Pages.PageContent
{
    using RalvaLio.CustomControls;
    using System;
    using Xamarin.Forms;

    public partial class HelpPageContentView : BasePageContentView
    {
        private DataTemplate CreateFaqTitle1Step5Template()
        {
            // The factory runs each time the template is instantiated, so each use gets a fresh
            // label and span.
            return new DataTemplate(() =>
            {
                var questionLabel = new Label
                {
                    Style = (Style)FindTemplateResource("SimpleTextLabelStyle"),
                    Margin = new Thickness(0.0, 5.0, 0.0, 0.0),
                };
                var questionSpan = new Span
                {
                    Text = RalvaLio.Resources.Texts.faqTitle1Step5Text1,
                };
                var questionText = new FormattedString();
                questionText.Spans.Add(questionSpan);
                questionLabel.FormattedText = questionText;
                return questionLabel;
            });
        }

        private object FindTemplateResource(string key)
        {
            // View-level entries win; a key found in neither returns null, which casts to a null
            // Style.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }
            if (Application.Current != null && Application.Current.Resources != null
                && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }
    }
}
