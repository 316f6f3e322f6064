// Replacement of Xamarin.CommunityToolkit's Expander: a header that opens and closes the content below it.
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Xamarin.CommunityToolkit.UI.Views
{
    [ContentProperty(nameof(Content))]
    public class Expander : ContentView
    {
        public static readonly BindableProperty HeaderProperty =
            BindableProperty.Create(nameof(Header), typeof(View), typeof(Expander),
                propertyChanged: (b, o, n) => ((Expander)b).OnHeaderChanged((View)o, (View)n));

        public static new readonly BindableProperty ContentProperty =
            BindableProperty.Create(nameof(Content), typeof(View), typeof(Expander),
                propertyChanged: (b, o, n) => ((Expander)b).OnContentChanged((View)o, (View)n));

        public static readonly BindableProperty ContentTemplateProperty =
            BindableProperty.Create(nameof(ContentTemplate), typeof(DataTemplate), typeof(Expander),
                propertyChanged: (b, o, n) => ((Expander)b).OnContentTemplateChanged());

        public static readonly BindableProperty IsExpandedProperty =
            BindableProperty.Create(nameof(IsExpanded), typeof(bool), typeof(Expander), false, BindingMode.TwoWay,
                propertyChanged: (b, o, n) => ((Expander)b).OnIsExpandedChanged());

        public static readonly BindableProperty ExpandAnimationLengthProperty =
            BindableProperty.Create(nameof(ExpandAnimationLength), typeof(uint), typeof(Expander), 250u);

        public static readonly BindableProperty CollapseAnimationLengthProperty =
            BindableProperty.Create(nameof(CollapseAnimationLength), typeof(uint), typeof(Expander), 250u);

        readonly StackLayout layout = new StackLayout { Spacing = 0 };
        readonly TapGestureRecognizer headerTap = new TapGestureRecognizer();
        bool contentFromTemplate;

        public Expander()
        {
            headerTap.Tapped += (s, e) => IsExpanded = !IsExpanded;
            base.Content = layout;
        }

        public View Header
        {
            get => (View)GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        public new View Content
        {
            get => (View)GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }

        public DataTemplate ContentTemplate
        {
            get => (DataTemplate)GetValue(ContentTemplateProperty);
            set => SetValue(ContentTemplateProperty, value);
        }

        public bool IsExpanded
        {
            get => (bool)GetValue(IsExpandedProperty);
            set => SetValue(IsExpandedProperty, value);
        }

        public uint ExpandAnimationLength
        {
            get => (uint)GetValue(ExpandAnimationLengthProperty);
            set => SetValue(ExpandAnimationLengthProperty, value);
        }

        public uint CollapseAnimationLength
        {
            get => (uint)GetValue(CollapseAnimationLengthProperty);
            set => SetValue(CollapseAnimationLengthProperty, value);
        }

        void OnHeaderChanged(View oldHeader, View newHeader)
        {
            if (oldHeader != null)
            {
                oldHeader.GestureRecognizers.Remove(headerTap);
                layout.Children.Remove(oldHeader);
            }
            if (newHeader != null)
            {
                newHeader.GestureRecognizers.Add(headerTap);
                layout.Children.Insert(0, newHeader);
            }
        }

        void OnContentChanged(View oldContent, View newContent)
        {
            if (oldContent != null)
                layout.Children.Remove(oldContent);
            if (newContent != null)
            {
                newContent.IsVisible = IsExpanded;
                layout.Children.Add(newContent);
            }
        }

        // Content made from the template is made anew when the template changes.
        void OnContentTemplateChanged()
        {
            if (contentFromTemplate)
            {
                contentFromTemplate = false;
                Content = null;
            }
            CreateContentFromTemplate();
        }

        /// <summary>
        /// Only shows or hides Content, at once. Xamarin.CommunityToolkit's Expander animates the
        /// change over ExpandAnimationLength or CollapseAnimationLength milliseconds, which this
        /// stub stores but never reads.
        /// </summary>
        void OnIsExpandedChanged()
        {
            CreateContentFromTemplate();
            if (Content != null)
                Content.IsVisible = IsExpanded;
        }

        // The template's content is made the first time the expander is open; an empty template gives none.
        void CreateContentFromTemplate()
        {
            if (!IsExpanded || Content != null || ((IDataTemplate)ContentTemplate)?.LoadTemplate == null)
                return;
            Content = (View)ContentTemplate.CreateContent();
            contentFromTemplate = true;
        }
    }
}
