/*
 * A content view that exposes bindable properties for an image URL, a download progress value, an
 * audiobook flag, a tap command and its parameter. Each property's change callback casts the old
 * and new values and passes them to a private per-property method. When the view is tapped, it
 * first awaits a scale animation from ViewHelpers. It then runs TapCommand with CommandParameter,
 * but only if the command is set and CanExecute allows it.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RalvaLio.Helpers;

namespace RalvaLio.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductImageView : ContentView
    {
        /// <summary>
        /// The callback casts the bindable object to this control and stops if the new value is
        /// neither null nor a string. Otherwise it forwards both values to ImageUrlChanged. The
        /// binding mode defaults to TwoWay, so values set on the control also flow back to a bound
        /// source.
        /// </summary>
        public static readonly BindableProperty ImageUrlProperty = BindableProperty.Create("ImageUrl", typeof(string), typeof(ProductImageView), null, BindingMode.TwoWay, null, (obj, old, newV) =>
        {
            var myControl = obj as ProductImageView;
            if (newV != null && !(newV is string))
                return;

            var oldImageUrl = (string)old;
            var newImageUrl = (string)newV;

            myControl?.ImageUrlChanged(oldImageUrl, newImageUrl);
        }, null, null, null);

        private void ImageUrlChanged(string oldImageUrl, string newImageUrl)
        {

        }

        public string ImageUrl
        {
            get { return (string)GetValue(ImageUrlProperty); }
            set { SetValue(ImageUrlProperty, value); }
        }

        /// <summary>
        /// This follows the same pattern as ImageUrl for a float value. Non-float values are
        /// ignored before the casts, and the old and new values are unboxed before being forwarded
        /// to DownloadProgressPercentageChanged.
        /// </summary>
        public static readonly BindableProperty DownloadProgressPercentageProperty = BindableProperty.Create("DownloadProgressPercentage", typeof(float), typeof(ProductImageView), null, BindingMode.TwoWay, null, (obj, old, newV) =>
        {
            var myControl = obj as ProductImageView;
            if (newV != null && !(newV is float))
                return;

            var oldDownloadProgressPercentage = (float)old;
            var newDownloadProgressPercentage = (float)newV;

            myControl?.DownloadProgressPercentageChanged(oldDownloadProgressPercentage, newDownloadProgressPercentage);
        }, null, null, null);

        public float DownloadProgressPercentage
        {
            get { return (float)GetValue(DownloadProgressPercentageProperty); }
            set { SetValue(DownloadProgressPercentageProperty, value); }
        }

        private void DownloadProgressPercentageChanged(float oldDownloadProgressPercentage, float newDownloadProgressPercentage)
        {


        }

        /// <summary>
        /// The tap handler reads this command. Its callback forwards the old and new commands to
        /// the ICommand overload of MyPropertyChanged.
        /// </summary>
        public static readonly BindableProperty TapCommandProperty = BindableProperty.Create("TapCommand", typeof(ICommand), typeof(ProductImageView), null, BindingMode.TwoWay, null, (obj, old, newV) =>
        {
            var myControl = obj as ProductImageView;
            if (newV != null && !(newV is ICommand))
                return;

            var oldMyProperty = (ICommand)old;
            var newMyProperty = (ICommand)newV;

            myControl?.MyPropertyChanged(oldMyProperty, newMyProperty);
        }, null, null, null);

        private void MyPropertyChanged(ICommand oldMyProperty, ICommand newMyProperty)
        {

        }

        public ICommand TapCommand
        {
            get { return (ICommand)GetValue(TapCommandProperty); }
            set { SetValue(TapCommandProperty, value); }
        }

        /// <summary>
        /// This property is registered under the name CommandParameter, which is the name bindings
        /// use, not the name of this field. The callback forwards to the object overload of
        /// MyPropertyChanged only when the new value is null or an instance of Type.
        /// </summary>
        public static readonly BindableProperty MyPropertyProperty = BindableProperty.Create("CommandParameter", typeof(object), typeof(ProductImageView), null, BindingMode.TwoWay, null, (obj, old, newV) =>
        {
            var myControl = obj as ProductImageView;
            if (newV != null && !(newV is Type))
                return;

            var oldMyProperty = old;
            var newMyProperty = newV;

            myControl?.MyPropertyChanged(oldMyProperty, newMyProperty);
        }, null, null, null);

        private void MyPropertyChanged(object oldMyProperty, object newMyProperty)
        {

        }

        public object CommandParameter
        {
            get { return GetValue(MyPropertyProperty); }
            set { SetValue(MyPropertyProperty, value); }
        }

        /// <summary>
        /// The callback ignores non-bool values. It unboxes the old and new flags and passes them
        /// to IsAudioBookChanged.
        /// </summary>
        public static readonly BindableProperty IsAudioBookProperty = BindableProperty.Create("IsAudioBook", typeof(bool), typeof(ProductImageView), null, BindingMode.TwoWay, null, (obj, old, newV) =>
        {
            var myControl = obj as ProductImageView;
            if (newV != null && !(newV is bool))
                return;

            var oldImageUrl = (bool)old;
            var newImageUrl = (bool)newV;

            myControl?.IsAudioBookChanged(oldImageUrl, newImageUrl);
        }, null, null, null);

        private void IsAudioBookChanged(bool oldImageUrl, bool newImageUrl)
        {

        }

        public bool IsAudioBook
        {
            get { return (bool)GetValue(IsAudioBookProperty); }
            set { SetValue(IsAudioBookProperty, value); }
        }

        public ProductImageView()
        {
            // Loads the XAML layout, which is compiled because of the XamlCompilation attribute on
            // the class.
            InitializeComponent();
        }

        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
        {
            // Measurement is left entirely to the base ContentView.
            return base.OnMeasure(widthConstraint, heightConstraint);
        }

        /// <summary>
        /// The animation is awaited before the command runs, so the command executes only after the
        /// scale effect completes. CanExecute and Execute receive the same CommandParameter value.
        /// </summary>
        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // Exceptions from the animation or the command are caught here, so none escapes this
            // async void handler.
            try
            {
                await ViewHelpers.PlayScale(this);

                if (TapCommand != null)
                {
                    if (TapCommand.CanExecute(this.CommandParameter))
                    {
                        TapCommand.Execute(this.CommandParameter);
                    }
                }
            }
            catch (Exception)
            {

            }
        }
    }
}
