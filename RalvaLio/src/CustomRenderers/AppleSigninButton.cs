/*
 * A Xamarin.Forms view that stores the settings of an Apple sign-in button as bindable properties:
 * the button type, the style, and a command with its parameter. Every property binds two-way by
 * default. ExecuteCommand runs the bound command with the bound parameter only when the command's
 * CanExecute allows it. It then returns an already-completed task, so callers can await it like
 * any other async step.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace RalvaLio.CustomRenderers
{
    public class AppleSigninButton: View
    {
        /// <summary>
        /// With no value set or bound, the type reads AppleSigninButtonType.SingIn.
        /// </summary>
        public static readonly BindableProperty ButtonTypeProperty = BindableProperty.Create(nameof(ButtonType),
            typeof(AppleSigninButtonType),
            typeof(AppleSigninButton),
            AppleSigninButtonType.SingIn,
            BindingMode.TwoWay);

        /// <summary>
        /// With no value set or bound, the style reads AppleSigninButtonStyle.White.
        /// </summary>
        public static readonly BindableProperty ButtonStyleProperty = BindableProperty.Create(nameof(ButtonStyle),
            typeof(AppleSigninButtonStyle),
            typeof(AppleSigninButton),
            AppleSigninButtonStyle.White,
            BindingMode.TwoWay);

        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command),
            typeof(ICommand), typeof(AppleSigninButton), null, BindingMode.TwoWay);

        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter),
            typeof(object), typeof(AppleSigninButton), null, BindingMode.TwoWay);

        public AppleSigninButtonType ButtonType
        {
            get => (AppleSigninButtonType)GetValue(ButtonTypeProperty);
            set => SetValue(ButtonTypeProperty, value);
        }

        public AppleSigninButtonStyle ButtonStyle
        {
            get => (AppleSigninButtonStyle)GetValue(ButtonStyleProperty);
            set => SetValue(ButtonStyleProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty,  value);
        }
        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        /// <summary>
        /// Expects Command to be set. CanExecute receives the same CommandParameter that Execute
        /// then gets, so a command that refuses the parameter is skipped with no signal. The
        /// command runs synchronously before the completed task is returned.
        /// </summary>
        public Task ExecuteCommand()
        {
            if (Command.CanExecute(CommandParameter))
            {
                Command.Execute(CommandParameter);
            }
            return Task.CompletedTask;
        }
    }
}
