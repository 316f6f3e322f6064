/*
 * Builds the help page's FAQ as three accordion items and keeps the collection view's requested
 * height in step with them. The constructor creates the items and sets a starting height from
 * them. It then subscribes to each item's changes and assigns headers by position. Later expand or
 * collapse toggles add or remove that item's body height. The label builders produce each step's
 * body text, with the second one holding a tappable link span.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RalvaLio.CustomControls;
using RalvaLio.Managers;
using RalvaLio.Resources;
using PelriRia.Mobile.ViewModels;

namespace RalvaLio.Pages.PageContent
{
    public partial class HelpPageContentView : BasePageContentView
    {
        public static readonly BindableProperty FaqElementsProperty =
            BindableProperty.Create(
                nameof(FaqElements),
                typeof(IList<FaqAccordion>),
                typeof(HelpPageContentView),
                default(IList<FaqAccordion>));
        
        public IList<FaqAccordion> FaqElements
        {
            get { return (IList<FaqAccordion>)GetValue(FaqElementsProperty); }
            set { SetValue(FaqElementsProperty, value); }
        }
        
        public HelpPageContentView()
        {
            InitializeComponent();
            WireFaqTemplates();

            // IsExpanded values set here come before any handler is attached, so they trigger no
            // height adjustment; only the first item starts expanded and marked as having items.
            FaqElements = new[]
            {
                new FaqAccordion
                {
                    Header = "",
                    Description = "",
                    VideoUri = "",
                    Padding = 0,
                    HeightRequest = 30,
                    IsExpanded = true,
                    HasItems = true
                },
                new FaqAccordion
                {
                    Header = "",
                    Description = "",
                    VideoUri = "",
                    Padding = 0,
                    HeightRequest = 30,
                    IsExpanded = false
                },
                new FaqAccordion
                {
                    Header = "",
                    Description = "",
                    VideoUri = "",
                    Padding = 0,
                    HeightRequest = 30,
                    IsExpanded = false
                }
            };
            
            // With three rows of HeightRequest 30 this starts at 90; the loop then adds each
            // item's CalculateHeightForCollectionView result.
            CollectionViewFaq.HeightRequest = FaqElements.Sum(item => item.HeightRequest);

            for (var i = 0; i < FaqElements.Count; i++)
            {
                CollectionViewFaq.HeightRequest += FaqElements[i].CalculateHeightForCollectionView();
                // Subscribing only after the starting height is computed means the handler sees
                // only later expansion toggles.
                FaqElements[i].PropertyChanged += HandleFaqAccordionPropertyChanged;
                // Headers depend on the index, so a fourth item would make getStepTitleString
                // throw.
                FaqElements[i].Header = getStepTitleString(i);
            }
        }

        private void HandleFaqAccordionPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Only IsExpanded changes matter; the header assignments made in the constructor are
            // ignored here.
            if (args.PropertyName == Xamarin.CommunityToolkit.UI.Views.ExpanderItem.IsExpandedProperty.PropertyName)
            {
                // Expanding adds the item's CalculateBodyHeight result to the collection view's
                // height, and collapsing subtracts it.
                switch (((FaqAccordion) sender).IsExpanded)
                {
                    case true:
                         CollectionViewFaq.HeightRequest += ((FaqAccordion) sender).CalculateBodyHeight();
                         break;
                    case false:
                        CollectionViewFaq.HeightRequest -= ((FaqAccordion) sender).CalculateBodyHeight();
                        break;
                    default:
                        return;
                }
            }
        }

        /// <summary>
        /// Maps a FAQ position to its header text; only positions 0 to 2 are supported.
        /// </summary>
        private string getStepTitleString(int position)
        {
            switch (position)
            {
                case 0:
                    return Texts.faqTitle2Step1Text1;
                case 1:
                    return Texts.faqTitle2Step2Text1Part1 + " " + "<a href=\"" + $"looping://{PageNames.AccountSettings}" + "\"> " + Texts.faqTitle2Step2Text2 + "</a>" + " " + Texts.faqTitle2Step2Text1Part2;
                case 2:
                    return Texts.faqTitle2Step3Text1;
                default:
                    throw new NotSupportedException();
            }
        }
        
        private object LoadDataTemplate()
        {
            var _ = new Label
            { Text = Texts.faqTitle2Step1Text1, Style = FindStyle("SimpleTextLabelStyle"), Margin = new Thickness(0, 5, 0, 0) };

            return _;
        }
        
        /// <summary>
        /// Builds the second step's body from spans; only the last span gets the link style and
        /// responds to taps.
        /// </summary>
        private object LoadDataTemplate2()
        {
            var linkTapGesture = new TapGestureRecognizer();
            // The command is looked up by the binding path on the binding context rather than
            // referenced directly.
            linkTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("AccountSettingsLinkTappedCommand"));

            var _ = new Label
            {
                FormattedText = new FormattedString
                {
                    Spans =
                    {
                        new Span {Text = Texts.faqTitle2Step2Text1Part1},
                        new Span {Text = " "},
                        new Span {Text = Texts.faqTitle2Step2Text1Part2, Style =  FindStyle("LinkLabelStyle"), GestureRecognizers = { linkTapGesture } }
                    }
                },
                Style = FindStyle("SimpleTextLabelStyle"), Margin = new Thickness(0, 5, 0, 0)
            };

            return _;
        }
        
        /// <summary>
        /// Same style and top margin as the first step's label.
        /// </summary>
        private object LoadDataTemplate3()
        {
            var _ = new Label
            { Text = Texts.faqTitle2Step3Text1, Style = FindStyle("SimpleTextLabelStyle"), Margin = new Thickness(0, 5, 0, 0)};

            return _;
        }
    }
}
