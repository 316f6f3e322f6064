/*
 * Builds a template, as part of the help page view, that produces one label. The label's formatted
 * text holds an answer paragraph, a tappable unsubscribe link and a list of four bulleted items.
 * Tapping the link runs a command found by binding, so it does something only when the label's
 * binding context supplies a property of that name.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using RalvaLio.Resources;
using PelriRia.Mobile.ViewModels;
using System;

namespace RalvaLio.Pages.PageContent
{
    public partial class HelpPageContentView : BasePageContentView
    {
        private DataTemplate CreateFaqTitle1Step6Template()
        {
            // The lambda runs once for each template instance, so every label gets its own spans
            // and tap recognizer rather than sharing them.
            return new DataTemplate(() =>
            {
                var label = new Label();
                // A dynamic resource, unlike a plain style assignment, follows later changes to
                // the resource dictionary entry.
                label.SetDynamicResource(VisualElement.StyleProperty, "SimpleTextLabelStyle");
                label.Margin = new Thickness(0, 5, 0, 0);

                var formattedText = new FormattedString();
                formattedText.Spans.Add(new Span { Text = Texts.faqTitle1Step6Text1 });
                // Two new lines leave a blank line between the intro text and the link.
                formattedText.Spans.Add(new Span { Text = Environment.NewLine });
                formattedText.Spans.Add(new Span { Text = Environment.NewLine });

                var unsubscribeSpan = new Span { Text = Texts.faqTitle1Step6Text2Part1 };
                // Only this span gets the link style and a tap recognizer; every other span is
                // plain text.
                unsubscribeSpan.SetDynamicResource(Span.StyleProperty, "LinkLabelStyle");
                var unsubscribeTap = new TapGestureRecognizer();
                // The path is just a name string, resolved against whatever binding context the
                // recognizer inherits at runtime.
                unsubscribeTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(HelpViewModel.UnsubscribeLinkTapedCommand));
                unsubscribeSpan.GestureRecognizers.Add(unsubscribeTap);
                formattedText.Spans.Add(unsubscribeSpan);

                formattedText.Spans.Add(new Span { Text = Environment.NewLine });
                formattedText.Spans.Add(new Span { Text = Environment.NewLine });
                formattedText.Spans.Add(new Span { Text = Texts.faqTitle1Step6Text3 });
                formattedText.Spans.Add(new Span { Text = Environment.NewLine });
                // Each item is a bullet span followed by its text, with one new line before it, so
                // the items sit on consecutive lines.
                formattedText.Spans.Add(new Span { Text = "•" });
                formattedText.Spans.Add(new Span { Text = Texts.faqTitle1Step6Text4 });
                formattedText.Spans.Add(new Span { Text = Environment.NewLine });
                formattedText.Spans.Add(new Span { Text = "•" });
                formattedText.Spans.Add(new Span { Text = Texts.faqTitle1Step6Text5 });
                formattedText.Spans.Add(new Span { Text = Environment.NewLine });
                formattedText.Spans.Add(new Span { Text = "•" });
                formattedText.Spans.Add(new Span { Text = Texts.faqTitle1Step6Text6 });
                formattedText.Spans.Add(new Span { Text = Environment.NewLine });
                formattedText.Spans.Add(new Span { Text = "•" });
                formattedText.Spans.Add(new Span { Text = Texts.faqTitle1Step6Text7 });

                // Once formatted text is set, the label renders these spans instead of its plain
                // Text.
                label.FormattedText = formattedText;
                return label;
            });
        }
    }
}
