/*
 * Implements a templated sign-in control whose Text, Provider, Command and CommandParameter are
 * bindable properties, each backed by a static BindableProperty field so XAML bindings can set
 * them. Changes to Provider, Command and CommandParameter go from static propertyChanged callbacks
 * to instance methods on the control. A tap handler awaits ViewHelpers.PlayScale on the control,
 * then runs the bound command with the current parameter.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RalvaLio.Helpers;
namespace RalvaLio.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SigninButton : TemplatedView
    {
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(SigninButton));

        public static readonly BindableProperty ProviderProperty =
            BindableProperty.Create(nameof(Provider), typeof(Provider), typeof(SigninButton), propertyChanged: (obj, old, newV) =>
            {
                var control = obj as SigninButton;
                // Returns early when the new value is not a Provider, so the casts below are
                // reached only with values that passed this check.
                if (newV != null && !(newV is Provider))
                    return;

                var oldProvider = (Provider)old;
                var newProvider = (Provider)newV;
                control?.ProviderChanged(oldProvider, newProvider);
            });

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(SigninButton), propertyChanged: (obj, old, newV) =>
            {
                var control = obj as SigninButton;
                // The same early return as for Provider keeps a non-ICommand value from reaching
                // the cast.
                if (newV != null && !(newV is ICommand))
                    return;

                var oldCommand = (ICommand)old;
                var newCommand = (ICommand)newV;

                control?.CommandChanged(oldCommand, newCommand);
            });

        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(SigninButton), propertyChanged:
                (obj, old, newV) =>
                {
                    var control = obj as SigninButton;

                    var oldCommandParameter = old;
                    var newCommandParameter = newV;

                    // Both values are passed on unchanged, with no type check, because the
                    // property is typed object.
                    control?.CommandParameterChanged(oldCommandParameter, newCommandParameter);
                });

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        private void ProviderChanged(Provider oldProvider, Provider newProvider)
        {

        }

        public Provider Provider
        {
            get => (Provider)GetValue(ProviderProperty);
            set => SetValue(ProviderProperty, value);
        }

        private void CommandChanged(ICommand oldCommand, ICommand newCommand)
        {

        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        private void CommandParameterChanged(object oldCommandParameter, object newCommandParameter)
        {

        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        public SigninButton()
        {
            InitializeComponent();
        }

        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            try
            {
                // The animation is awaited first, so the command runs only after PlayScale has
                // completed.
                await ViewHelpers.PlayScale(this);

                // Both CanExecute and Execute receive the same CommandParameter, so a command that
                // refuses the parameter is skipped. A null Command means the tap only plays the
                // animation.
                if (Command != null && Command.CanExecute(CommandParameter))
                {
                    Command.Execute(CommandParameter);
                }
            }
            catch (Exception)
            {

            }
        }
    }
}
