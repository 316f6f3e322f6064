/*
 * Builds the item template for product suggestions: each item is a tappable stack of an image and
 * a one-line title, bound to the item's ImageUrl and Title, with sizes and margins chosen per
 * platform by ForPlatform.
 */
using Xamarin.Forms;

namespace RalvaLio.Pages.PageContent
{
    public partial class ProductDescriptionContentView : BasePageContentView
    {
        private DataTemplate CreateSuggestionTemplate()
        {
            return new DataTemplate(() =>
            {
                var container = new StackLayout
                {
                    Margin = new Thickness(10, 5, 20, 5),
                    WidthRequest = ForPlatform(100d, 90d, 30d)
                };

                var tap = new TapGestureRecognizer();
                // The item's own BindingContext is the suggestion, so the command is found on the
                // enclosing ProductDescriptionContentView's BindingContext through FindAncestor.
                tap.SetBinding(TapGestureRecognizer.CommandProperty,
                    new Binding("BindingContext.OnSuggestTapCommand",
                        source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestor, typeof(ProductDescriptionContentView))));
                // Passes the tapped suggestion itself as the command parameter.
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                container.GestureRecognizers.Add(tap);

                var image = new Image
                {
                    Margin = ForPlatform(new Thickness(5, 5, 5, 0), new Thickness(5, 5, 15, 5), new Thickness(10))
                };
                image.SetBinding(Image.SourceProperty, "ImageUrl");
                container.Children.Add(image);

                var title = new Label
                {
                    LineBreakMode = LineBreakMode.TailTruncation,
                    Margin = ForPlatform(new Thickness(3), new Thickness(5), new Thickness(10))
                };
                title.SetBinding(Label.TextProperty, "Title");

                object accentColor;
                // Looks in this view's resources first and falls back to application resources
                // only if the key is missing and an Application exists; without a Color, the title
                // keeps its default color.
                if (!Resources.TryGetValue("AccentColor", out accentColor) && Application.Current != null)
                {
                    Application.Current.Resources.TryGetValue("AccentColor", out accentColor);
                }
                if (accentColor is Color color)
                {
                    title.TextColor = color;
                }
                container.Children.Add(title);

                return container;
            });
        }

        /// <summary>
        /// Any platform other than Android or iOS gets the third value, so the width is 30 rather
        /// than 100 or 90.
        /// </summary>
        private static T ForPlatform<T>(T android, T iOS, T other)
        {
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    return android;
                case Device.iOS:
                    return iOS;
                default:
                    return other;
            }
        }
    }
}
