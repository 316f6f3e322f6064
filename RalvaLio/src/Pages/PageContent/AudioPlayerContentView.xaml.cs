/*
 * Builds the item template for a chapter list. Each item is a grid holding a centered label that
 * shows the bound item itself. Tapping the grid runs ChapterSelectedCommand from the enclosing
 * AudioPlayerContentView's binding context and passes the tapped item as the command parameter.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RalvaLio.PlatformServices;

namespace RalvaLio.Pages.PageContent
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AudioPlayerContentView
    {
        private static DataTemplate CreateChapterItemTemplate()
        {
            // The factory runs for each item the list creates, so every item gets its own label
            // and tap recognizer.
            return new DataTemplate(() =>
            {
                var tapGesture = new TapGestureRecognizer();
                // An item's BindingContext is the chapter itself, so the command is found by
                // walking up to the ancestor AudioPlayerContentView and reading its
                // BindingContext.
                tapGesture.SetBinding(TapGestureRecognizer.CommandProperty,
                    new Binding("BindingContext.ChapterSelectedCommand",
                        source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestor, typeof(AudioPlayerContentView))));
                tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

                var chapterLabel = new Label
                {
                    Margin = new Thickness(10),
                    FontSize = 20,
                    HorizontalOptions = LayoutOptions.Center
                };
                chapterLabel.SetBinding(Label.TextProperty, new Binding("."));

                var container = new Grid();
                container.GestureRecognizers.Add(tapGesture);
                container.Children.Add(chapterLabel);

                return container;
            });
        }
    }
}
