/*
 * Defines four bindable properties on a templated view whose template comes from its compiled XAML
 * partial, with CLR wrappers that read and write through GetValue and SetValue so bindings and
 * styles see each value.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalvaLio.CustomControls
{
	/// <summary>
	/// Custom control for text entries with an icon and an underline
	/// </summary>
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class YSInput : TemplatedView
	{
		/// <summary>
		/// The registered name matches the Placeholder wrapper rather than this field's spelling;
		/// no change callback is registered.
		/// </summary>
		public static readonly BindableProperty PlaceHolderProperty =
            BindableProperty.Create("Placeholder", typeof(string), typeof(YSInput), propertyChanged: null);

        public static readonly BindableProperty TextProperty =
            BindableProperty.Create("Text", typeof(string), typeof(YSInput), propertyChanged: null);

        /// <summary>
        /// Typed as string, not as an ImageSource object.
        /// </summary>
        public static readonly BindableProperty ImageSourceProperty =
            BindableProperty.Create("ImageSource", typeof(string), typeof(YSInput), propertyChanged: null);

        /// <summary>
        /// Defaults to false, so the text is not masked unless this is set.
        /// </summary>
        public static readonly BindableProperty IsPasswordProperty =
            BindableProperty.Create("IsPassword", typeof(bool), typeof(YSInput), false);


        public string Placeholder
        {
            get { return (string)GetValue(PlaceHolderProperty); }
            set { SetValue(PlaceHolderProperty, value); }
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public string ImageSource
        {
            get { return (string)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }

        public bool IsPassword
        {
            get { return (bool)GetValue(IsPasswordProperty); }
            set { SetValue(IsPasswordProperty, value); }
        }

        public YSInput()
        {
            // Loads the compiled XAML for this partial class.
            InitializeComponent();
        }
    }
}
