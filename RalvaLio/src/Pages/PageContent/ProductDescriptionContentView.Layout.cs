using System;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RalvaLio.CustomControls;
using RalvaLio.Resources;

namespace RalvaLio.Pages.PageContent
{
    public partial class ProductDescriptionContentView : BasePageContentView
    {
        public ProductDescriptionContentView()
        {
            InitializeComponent();

#if UITEST
			SizeLabel.IsVisible = true;
#endif

            HeaderExpander.Text = Texts.ReadMore;
        }

        private void InitializeComponent()
        {
            var globalStyles = new ResourceDictionary();
            globalStyles.SetAndLoadSource(
                new Uri("../../Styles/GlobalStyles.xaml;assembly=RalvaLio", UriKind.RelativeOrAbsolute),
                "Styles/GlobalStyles.xaml",
                typeof(ProductDescriptionContentView).GetTypeInfo().Assembly,
                null);

            var resources = new ResourceDictionary();
            resources.MergedDictionaries.Add(globalStyles);
            Resources = resources;

            var expanderLabelHeaderStyle = new Style(typeof(Label))
            {
                BasedOn = (Style)StaticResource("H2LabelStyle")
            };
            expanderLabelHeaderStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = StaticResource("AccentColor") });
            resources.Add("ExpanderLabelHeaderStyle", expanderLabelHeaderStyle);

            var headingTextExpanderStyle = new Style(typeof(TextContentExpander));
            headingTextExpanderStyle.Setters.Add(new Setter { Property = TextContentExpander.LabelStyleProperty, Value = expanderLabelHeaderStyle });
            headingTextExpanderStyle.Setters.Add(new Setter { Property = TextContentExpander.UnderLineTitleProperty, Value = false });
            headingTextExpanderStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(5) });
            headingTextExpanderStyle.Setters.Add(new Setter { Property = Xamarin.CommunityToolkit.UI.Views.Expander.IsExpandedProperty, Value = false });
            headingTextExpanderStyle.Setters.Add(new Setter { Property = Xamarin.CommunityToolkit.UI.Views.Expander.ExpandAnimationLengthProperty, Value = 100u });
            headingTextExpanderStyle.Setters.Add(new Setter { Property = Xamarin.CommunityToolkit.UI.Views.Expander.CollapseAnimationLengthProperty, Value = 100u });
            resources.Add("HeadingTextExpanderStyle", headingTextExpanderStyle);

            var emptyStringToBoolConverter = (IValueConverter)StaticResource("EmptyStringToBoolConverter");
            var emptyStringInverterConverter = (IValueConverter)StaticResource("EmptyStringInverterConverter");
            var boolInverterConverter = (IValueConverter)StaticResource("BoolInverterConverter");
            var nullToBoolConverter = (IValueConverter)StaticResource("NullToBoolConverter");
            var secondaryTextColor = (Color)StaticResource("SecondaryTextColor");

            var scrollView = new ScrollView
            {
                VerticalScrollBarVisibility = ScrollBarVisibility.Never
            };

            MainGrid = new Grid();
            MainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            MainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(300) });
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    MainGrid.Margin = new Thickness(5, 10, 50, 10);
                    break;
                case Device.Android:
                    MainGrid.Margin = new Thickness(10);
                    break;
            }

            var contentStack = new StackLayout();

            HeaderExpander = new TextContentExpander();
            HeaderExpander.SetBinding(TextContentExpander.TextProperty, "Product.Title", BindingMode.TwoWay);
            HeaderExpander.SetValue(TextContentExpander.UnderLineTitleProperty, false);
            HeaderExpander.TextColor = (Color)StaticResource("AccentColor");
            HeaderExpander.SetValue(TextContentExpander.IsDescriptionHintVisibleProperty, true);
            HeaderExpander.SetBinding(VisualElement.IsVisibleProperty, "Product.Description", converter: emptyStringToBoolConverter);
            HeaderExpander.SetValue(TextContentExpander.ReadMoreTextProperty, Texts.ReadMore);
            HeaderExpander.SetValue(TextContentExpander.DescriptionTextTypeProperty, TextType.Html);
            HeaderExpander.SetBinding(TextContentExpander.DescriptionTextProperty, "Product.Description");
            HeaderExpander.SetBinding(TextContentExpander.IsExpandIndicatorVisibleProperty, "Product.Description", converter: emptyStringToBoolConverter);
            HeaderExpander.Style = headingTextExpanderStyle;
            HeaderExpander.SetValue(Xamarin.CommunityToolkit.UI.Views.Expander.ContentTemplateProperty,
                new DataTemplate(new DescriptionTemplate { root = this }.LoadDataTemplate));
            contentStack.Children.Add(HeaderExpander);

            var titleLabel = new Label();
            titleLabel.SetBinding(Label.TextProperty, "Product.Title");
            titleLabel.Style = expanderLabelHeaderStyle;
            titleLabel.Margin = new Thickness(5);
            titleLabel.SetBinding(VisualElement.IsVisibleProperty, "Product.Description", converter: emptyStringInverterConverter);
            contentStack.Children.Add(titleLabel);

            var readTimeStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(5)
            };
            readTimeStack.SetBinding(VisualElement.IsVisibleProperty, "FormatedReadTime", converter: emptyStringToBoolConverter);

            var readTimeImage = new Image { VerticalOptions = LayoutOptions.Center };
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    readTimeImage.Source = "ic_InsetTime_16_Dark.png";
                    break;
                case Device.iOS:
                    readTimeImage.Source = "InsetTime_16_Dark/InsetTime_16_Dark.png";
                    break;
            }
            readTimeStack.Children.Add(readTimeImage);

            var readTimeLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                TextColor = secondaryTextColor
            };
            readTimeLabel.SetBinding(Label.TextProperty, "FormatedReadTime");
            readTimeStack.Children.Add(readTimeLabel);
            contentStack.Children.Add(readTimeStack);

            var detailsStack = new StackLayout { Margin = new Thickness(5) };

            var authorLabel = new Label();
            authorLabel.SetBinding(VisualElement.IsVisibleProperty, "Product.Author", converter: emptyStringToBoolConverter);
            var authorText = new FormattedString();
            authorText.Spans.Add(new Span { Text = Texts.Author, FontAttributes = FontAttributes.Bold });
            authorText.Spans.Add(new Span { Text = ": " });
            var authorSpan = new Span { TextColor = secondaryTextColor };
            authorSpan.SetBinding(Span.TextProperty, "Product.Author");
            authorText.Spans.Add(authorSpan);
            authorLabel.FormattedText = authorText;
            detailsStack.Children.Add(authorLabel);

            var languageLabel = new Label();
            languageLabel.SetBinding(VisualElement.IsVisibleProperty, "Product.LanguageCode", converter: emptyStringToBoolConverter);
            var languageText = new FormattedString();
            languageText.Spans.Add(new Span { Text = Texts.Language, FontAttributes = FontAttributes.Bold });
            languageText.Spans.Add(new Span { Text = ": " });
            var languageSpan = new Span { TextColor = secondaryTextColor };
            languageSpan.SetBinding(Span.TextProperty, "Product.LanguageCode");
            languageText.Spans.Add(languageSpan);
            languageLabel.FormattedText = languageText;
            detailsStack.Children.Add(languageLabel);

            var pagesLabel = new Label();
            pagesLabel.SetBinding(VisualElement.IsVisibleProperty, "IsAudio", converter: boolInverterConverter);
            var pagesText = new FormattedString();
            pagesText.Spans.Add(new Span { Text = Texts.NumberOfPages, FontAttributes = FontAttributes.Bold });
            pagesText.Spans.Add(new Span { Text = ": " });
            var pagesSpan = new Span { TextColor = secondaryTextColor };
            pagesSpan.SetBinding(Span.TextProperty, "Product.NumberOfPages");
            pagesText.Spans.Add(pagesSpan);
            pagesLabel.FormattedText = pagesText;
            detailsStack.Children.Add(pagesLabel);

            SizeLabel = new Label { IsVisible = false };
            var sizeTrigger = new MultiTrigger(typeof(Label));
            sizeTrigger.Conditions.Add(new BindingCondition { Binding = new Binding("IsAudio"), Value = true });
            sizeTrigger.Conditions.Add(new BindingCondition { Binding = new Binding("HasInternet"), Value = true });
            sizeTrigger.Conditions.Add(new BindingCondition { Binding = new Binding("IsUserSubscribed"), Value = true });
            sizeTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = true });
            SizeLabel.Triggers.Add(sizeTrigger);
            var sizeText = new FormattedString();
            sizeText.Spans.Add(new Span { Text = Texts.Size, FontAttributes = FontAttributes.Bold });
            sizeText.Spans.Add(new Span { Text = ": " });
            var sizeSpan = new Span { TextColor = secondaryTextColor };
            sizeSpan.SetBinding(Span.TextProperty, "AudioSize");
            sizeText.Spans.Add(sizeSpan);
            sizeText.Spans.Add(new Span { Text = " " });
            sizeText.Spans.Add(new Span { Text = Texts.Megabytes, TextColor = secondaryTextColor });
            SizeLabel.FormattedText = sizeText;
            detailsStack.Children.Add(SizeLabel);

            contentStack.Children.Add(detailsStack);
            MainGrid.Children.Add(contentStack);

            var suggestionsGrid = new Grid
            {
                VerticalOptions = LayoutOptions.End,
                Margin = new Thickness(0)
            };
            Grid.SetRow(suggestionsGrid, 1);
            suggestionsGrid.SetBinding(VisualElement.IsVisibleProperty, "HasSuggestions");
            suggestionsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
            suggestionsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            suggestionsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var suggestionsTitleLabel = new Label
            {
                Text = Texts.SuggestionsTitle,
                FontAttributes = Device.RuntimePlatform == Device.Android ? FontAttributes.Bold : FontAttributes.None,
                Margin = new Thickness(5)
            };
            suggestionsGrid.Children.Add(suggestionsTitleLabel);

            var suggestionsView = new CollectionView
            {
                ItemsLayout = LinearItemsLayout.Horizontal,
                VerticalOptions = LayoutOptions.End,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Never
            };
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                case Device.Android:
                    suggestionsView.HeightRequest = 200;
                    break;
                default:
                    suggestionsView.HeightRequest = 100;
                    break;
            }
            suggestionsView.SetBinding(ItemsView.ItemsSourceProperty, "ObservableSuggestions", BindingMode.TwoWay);
            Grid.SetRow(suggestionsView, 1);
            suggestionsView.ItemTemplate = new DataTemplate(new SuggestionTemplate { root = this }.LoadDataTemplate);
            suggestionsGrid.Children.Add(suggestionsView);

            var priceStack = new StackLayout { Margin = new Thickness(5) };
            Grid.SetRow(priceStack, 2);
            priceStack.SetBinding(VisualElement.IsVisibleProperty, new Binding(
                "PriceLabelText",
                converter: nullToBoolConverter,
                source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestor, typeof(ProductDescriptionContentView))));

            var separator = new BoxView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 1,
                BackgroundColor = Color.LightGray
            };
            priceStack.Children.Add(separator);

            var priceLabel = new Label
            {
                TextColor = secondaryTextColor,
                FontSize = Device.GetNamedSize(NamedSize.Caption, typeof(Label)),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(5)
            };
            priceLabel.SetBinding(Label.TextProperty, new Binding(
                "PriceLabelText",
                source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestor, typeof(ProductDescriptionContentView))));
            priceStack.Children.Add(priceLabel);

            suggestionsGrid.Children.Add(priceStack);
            MainGrid.Children.Add(suggestionsGrid);

            var busyIndicator = new ActivityIndicator();
            busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "NewIsBusy");
            busyIndicator.Style = (Style)StaticResource("ActivityIndicatorMainStyle");
            Grid.SetRowSpan(busyIndicator, 2);
            MainGrid.Children.Add(busyIndicator);

            scrollView.Content = MainGrid;
            Content = scrollView;
        }

        private object StaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;

            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;

            return null;
        }
    }
}
