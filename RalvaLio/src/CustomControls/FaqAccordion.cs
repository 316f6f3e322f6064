/*
 * Extends the toolkit expander item with two bindable string values, a description and a video
 * URI, so that FAQ entries carry body content alongside the inherited header and expansion state.
 */
using Xamarin.Forms;

namespace RalvaLio.CustomControls
{
    public class FaqAccordion : Xamarin.CommunityToolkit.UI.Views.ExpanderItem
    {
        public static readonly BindableProperty DescriptionProperty =
            BindableProperty.Create(
                nameof(Description),
                typeof(string),
                typeof(FaqAccordion));
        
        /// <summary>
        /// Registered under the name VideoUri, so bindings must use that name even though the field
        /// is called UriProperty.
        /// </summary>
        public static readonly BindableProperty UriProperty =
            BindableProperty.Create(
                nameof(VideoUri),
                typeof(string),
                typeof(FaqAccordion));

        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }
        
        public string VideoUri
        {
            get { return (string)GetValue(UriProperty); }
            set { SetValue(UriProperty, value); }
        }
    }
}
