/*
 * Builds the rich-text label for one FAQ answer step: an introductory sentence, a blank line, then
 * four bulleted items, all taken from the localized Texts resources.
 */
using System;
using Xamarin.Forms;
using PelriRia.Mobile.ViewModels;
using RalvaLio.Helpers;
using RalvaLio.Resources;

namespace RalvaLio.Pages.PageContent
{
    public partial class HelpPageContentView : BasePageContentView
    {
        /// <summary>
        /// Each call builds a new Label, so every caller gets its own control instance.
        /// </summary>
        private object LoadFaqTitle1Step2Template()
        {
            // The two newline spans leave an empty line before the list. Each later item starts on
            // its own line, and the last item has no trailing newline. If the style entry is not a
            // Style, the as cast leaves Style null.
            return new Label
            {
                Margin = new Thickness(0, 5, 0, 0),
                FormattedText = new FormattedString
                {
                    Spans = {
                        new Span { Text =  Texts.faqTitle1Step2Text1 },
                        new Span { Text = Environment.NewLine },
                        new Span { Text = Environment.NewLine },
                        new Span { Text = "• " },
                        new Span { Text = Texts.faqTitle1Step2Text2 },
                        new Span { Text = Environment.NewLine },
                        new Span { Text = "• " },
                        new Span { Text = Texts.faqTitle1Step2Text3 },
                        new Span { Text = Environment.NewLine },
                        new Span { Text = "• " },
                        new Span { Text = Texts.faqTitle1Step2Text4 },
                        new Span { Text = Environment.NewLine },
                        new Span { Text = "• " },
                        new Span { Text = Texts.faqTitle1Step2Text5 },
                    }
                },
                Style = this.Resources["SimpleTextLabelStyle"] as Xamarin.Forms.Style
            };
        }
    }
}
