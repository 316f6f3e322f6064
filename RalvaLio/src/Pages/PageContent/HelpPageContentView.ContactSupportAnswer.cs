/*
 * Builds a styled Label whose formatted text is a help answer made of localized strings, blank
 * lines and three bullet lines. The first three spans each get a tap recognizer bound to the same
 * support command. Styles come from FindStaticResource, which searches the label, then
 * parentValues, then the application, and throws if none has the key.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using RalvaLio.Resources;

namespace RalvaLio.Pages.PageContent
{
	public partial class HelpPageContentView : BasePageContentView
	{
		private sealed partial class ContactSupportLabelTemplate
		{
			internal object LoadDataTemplate()
			{
				var label = new Label();
				NameScope.SetNameScope(label, new NameScope());
				label.Style = (Style)FindStaticResource(label, "SimpleTextLabelStyle");
				label.Margin = new Thickness(0.0, 5.0, 0.0, 0.0);

				var formattedString = new FormattedString();

				var firstPartSpan = new Span { Text = Texts.faqTitle4Step1Text1Part1 };
				// Each span gets a fresh recognizer from CreateSupportLinkTapRecognizer rather
				// than sharing one instance.
				firstPartSpan.GestureRecognizers.Add(CreateSupportLinkTapRecognizer());
				formattedString.Spans.Add(firstPartSpan);

				var separatorSpan = new Span { Text = " " };
				separatorSpan.GestureRecognizers.Add(CreateSupportLinkTapRecognizer());
				formattedString.Spans.Add(separatorSpan);

				var linkSpan = new Span { Text = Texts.faqTitle4Step1Text1Part2 };
				// Looked up against the label, so the link style follows the same resource search
				// order as the label style.
				linkSpan.Style = (Style)FindStaticResource(label, "LinkLabelStyle");
				linkSpan.GestureRecognizers.Add(CreateSupportLinkTapRecognizer());
				formattedString.Spans.Add(linkSpan);

				// Spans from here on carry no recognizer, so only the text before this point
				// responds to taps; two NewLine spans leave one blank line.
				formattedString.Spans.Add(new Span { Text = Environment.NewLine });
				formattedString.Spans.Add(new Span { Text = Environment.NewLine });
				formattedString.Spans.Add(new Span { Text = Texts.faqTitle4Step1Text2 });
				formattedString.Spans.Add(new Span { Text = Environment.NewLine });
				formattedString.Spans.Add(new Span { Text = Environment.NewLine });
				formattedString.Spans.Add(new Span { Text = "• " });
				formattedString.Spans.Add(new Span { Text = Texts.faqTitle4Step1Text3 });
				formattedString.Spans.Add(new Span { Text = Environment.NewLine });
				formattedString.Spans.Add(new Span { Text = "• " });
				formattedString.Spans.Add(new Span { Text = Texts.faqTitle4Step1Text4 });
				formattedString.Spans.Add(new Span { Text = Environment.NewLine });
				formattedString.Spans.Add(new Span { Text = "• " });
				formattedString.Spans.Add(new Span { Text = Texts.faqTitle4Step1Text5 });
				// The last bullet ends with two NewLine spans, leaving a blank line before the
				// closing text.
				formattedString.Spans.Add(new Span { Text = Environment.NewLine });
				formattedString.Spans.Add(new Span { Text = Environment.NewLine });
				formattedString.Spans.Add(new Span { Text = Texts.faqTitle4Step1Text6 });

				label.FormattedText = formattedString;
				return label;
			}

			private static TapGestureRecognizer CreateSupportLinkTapRecognizer()
			{
				var tapGestureRecognizer = new TapGestureRecognizer();
				// Only a path is given, so the command resolves against whatever binding context
				// the recognizer has at runtime.
				tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "ContactPelririaSupportLinkTappedCommand");
				return tapGestureRecognizer;
			}

			private object FindStaticResource(VisualElement element, string key)
			{
				object value;
				// The first match wins, so a key on the element hides the same key further out.
				if (element.Resources.TryGetValue(key, out value))
					return value;

				if (parentValues != null)
				{
					foreach (var parent in parentValues)
					{
						if (parent is VisualElement parentElement && parentElement.Resources.TryGetValue(key, out value))
							return value;
					}
				}

				if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
					return value;

				// A missing key makes LoadDataTemplate fail rather than return an unstyled label.
				throw new InvalidOperationException("StaticResource not found for key " + key);
			}
		}
	}
}
