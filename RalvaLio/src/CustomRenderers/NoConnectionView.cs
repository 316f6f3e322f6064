/*
 * A view carrying three bindable strings for a no-connection screen, a title, a description and OK
 * button text, plus a reload event. Code that handles the reload button calls
 * FireReloadButtonClickedEvent, which raises ReloadButtonClickedEvent for its subscribers. The
 * strings bind two-way and, with no default value given, read null until set.
 */
using Xamarin.Forms;

namespace RalvaLio.CustomRenderers
{
    public class NoConnectionView : View
    {
        /// <summary>
        /// A parameterless Action event: each time it fires, every subscriber runs in the order it
        /// was attached.
        /// </summary>
        public event System.Action ReloadButtonClickedEvent;
        /// <summary>
        /// The null-conditional invoke turns firing with no subscribers into a no-op instead of a
        /// NullReferenceException.
        /// </summary>
        public void FireReloadButtonClickedEvent() => ReloadButtonClickedEvent?.Invoke();
        
        /// <summary>
        /// Bound through nameof, so renaming the property also changes the registered property
        /// name.
        /// </summary>
        public static readonly BindableProperty NoConnectionTitleProperty =
            BindableProperty.Create(
                propertyName: nameof(NoConnectionTitle),
                returnType: typeof(string),
                declaringType: typeof(NoConnectionView),
                defaultBindingMode: BindingMode.TwoWay);
        
        public string NoConnectionTitle
        {
            get => (string)GetValue(NoConnectionTitleProperty);
            set => SetValue(NoConnectionTitleProperty,value);
        }

        public static readonly BindableProperty NoConnectionDescriptionProperty =
            BindableProperty.Create(
                propertyName: nameof(NoConnectionDescription),
                returnType: typeof(string),
                declaringType: typeof(NoConnectionView),
                defaultBindingMode: BindingMode.TwoWay);
        
        public string NoConnectionDescription
        {
            get => (string)GetValue(NoConnectionDescriptionProperty);
            set => SetValue(NoConnectionDescriptionProperty,value);
        }

        public static readonly BindableProperty NoConnectionOkButtonTextProperty =
            BindableProperty.Create(
                propertyName: nameof(NoConnectionOkButtonText),
                returnType: typeof(string),
                declaringType: typeof(NoConnectionView),
                defaultBindingMode: BindingMode.TwoWay);

        public string NoConnectionOkButtonText
        {
            get => (string)GetValue(NoConnectionOkButtonTextProperty);
            set => SetValue(NoConnectionOkButtonTextProperty,value);
        }
    }
}
