/*
 * Builds the template for the first FAQ answer: one label whose formatted text joins localized
 * strings with line breaks, one bold span and a tappable link span. The link's tap recognizer
 * binds its command to NavigateToURLCommand on the label's binding context and passes a fixed URL
 * as the parameter. Styles come from FindStyle, which checks the view's own resources before the
 * application's.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PelriRia.Mobile.ViewModels;
using Xamarin.Essentials;
using RalvaLio.Resources;

namespace RalvaLio.Pages.PageContent
{
    public partial class HelpPageContentView : BasePageContentView
    {
        private DataTemplate CreateFaqTitle1Step1Template()
        {
            // The factory runs each time the template is instantiated, so every created label gets
            // its own recognizer instance.
            return new DataTemplate(() =>
            {
                var learnMoreTap = new TapGestureRecognizer
                {
                    CommandParameter = "https://en.docs-library.example/Static/Faq#faq-1_general"
                };
                // The command is bound by name, so it resolves against whatever binding context
                // the templated label receives.
                learnMoreTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(HelpViewModel.NavigateToURLCommand));

                return new Label
                {
                    Style = FindStyle("SimpleTextLabelStyle"),
                    FormattedText = new FormattedString
                    {
                        Spans = {
                            new Span { Text = Texts.faqTitle1Step1Text1},
                            new Span { Text = Environment.NewLine},
                            new Span { Text = Texts.faqTitle1Step1Text2},
                            new Span { Text = Environment.NewLine},
                            new Span { Text = Environment.NewLine},
                            new Span {Text = Texts.faqTitle1Step1Text3Part1},
                            new Span {Text = " "},
                            new Span {Text = Texts.faqTitle1Step1Text3Part2, FontAttributes = FontAttributes.Bold, FontSize = Device.GetNamedSize(NamedSize.Small,typeof(Label))},
                            new Span {Text = Environment.NewLine},
                            new Span {Text = Texts.faqTitle1Step1Text4},
                            new Span {Text = Environment.NewLine},
                            new Span {Text = Environment.NewLine},
                            new Span {Text = Texts.LearnMore, Style = FindStyle("LinkLabelStyle"), GestureRecognizers = {
                                        learnMoreTap
                                    }
                            },
                        }
                    }
                };
            });
        }

        private Style FindStyle(string key)
        {
            // Local resources win over application resources with the same key; a value that is
            // not a Style makes the cast throw.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (Style)value;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return (Style)value;
            // With the key found nowhere, null leaves the label on its default styling.
            return null;
        }
    }
}
