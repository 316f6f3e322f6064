using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.UI.Views
{
    /// <summary>
    /// One entry of an accordion list: a text header, and a body that counts in the list's height
    /// only while the entry is open.
    /// </summary>
    public class ExpanderItem : ContentView
    {
        public static readonly BindableProperty HeaderProperty =
            BindableProperty.Create(nameof(Header), typeof(string), typeof(ExpanderItem));

        public static readonly BindableProperty IsExpandedProperty =
            BindableProperty.Create(nameof(IsExpanded), typeof(bool), typeof(ExpanderItem), false, BindingMode.TwoWay);

        public static readonly BindableProperty HasItemsProperty =
            BindableProperty.Create(nameof(HasItems), typeof(bool), typeof(ExpanderItem), false);

        public string Header
        {
            get => (string)GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        public bool IsExpanded
        {
            get => (bool)GetValue(IsExpandedProperty);
            set => SetValue(IsExpandedProperty, value);
        }

        public bool HasItems
        {
            get => (bool)GetValue(HasItemsProperty);
            set => SetValue(HasItemsProperty, value);
        }

        /// <summary>
        /// The height the body needs at the entry's width; no body needs none.
        /// </summary>
        public double CalculateBodyHeight()
        {
            if (Content == null)
                return 0;
            var width = Width > 0 ? Width : double.PositiveInfinity;
            return Content.Measure(width, double.PositiveInfinity, MeasureFlags.IncludeMargins).Request.Height;
        }

        /// <summary>
        /// What the entry adds to the list's height beyond its header: its body when open, else nothing.
        /// </summary>
        public double CalculateHeightForCollectionView() => IsExpanded ? CalculateBodyHeight() : 0;
    }
}
