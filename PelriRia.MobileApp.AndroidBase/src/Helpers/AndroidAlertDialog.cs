/*
 * Extension methods that show Android alert dialogs from a context or an activity and run
 * caller-supplied callbacks when a button is tapped. The Context overload hands its callbacks
 * straight to the builder. The two Activity overloads show nothing while the activity is
 * finishing, and they attach their own click handler to the positive button after the dialog is
 * shown.
 */
using System;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace PelriRia.MobileApp.AndroidBase.Helpers
{
    public static class AndroidAlertDialog
    {
        /// <summary>
        /// This shows a dialog with two buttons. Either callback may be null; the tap then only
        /// closes the dialog, as an AlertDialog button does by default.
        /// </summary>
        public static void DisplayAlert(this Context context, string title, string message, string accept, string cancel, Action onAccept,Action onCancel)
        {
            var dialog = new AlertDialog.Builder(context)
                .SetMessage(message)
                .SetTitle(title)
                .SetPositiveButton(accept, (a, b) => { onAccept?.Invoke(); })
                .SetNegativeButton(cancel, (a, b) => { onCancel?.Invoke(); })
                .Show();
        }

        public static void DisplayAlert(this Activity context, string title, string message, string buttonLabel)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(context).SetTitle(title)
                    .SetMessage(message)
                    .SetPositiveButton(buttonLabel, (EventHandler<DialogClickEventArgs>)null);

            // When the activity is finishing, no dialog is shown and the call does nothing.
            if (!context.IsFinishing)
            {
                var dialog = builder.Show();
                var btnPositive = dialog.GetButton((int)DialogButtonType.Positive);
                
                // Setting Click replaces the button's own listener, so the dialog has to be
                // dismissed here explicitly.
                btnPositive.Click += delegate
                {
                    dialog.Dismiss();
                };
            }
        }

        public static void DisplayAlert(this Activity context, string title, string message, string buttonLabel, Action action)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(context).SetTitle(title)
                    .SetMessage(message)
                    .SetPositiveButton(buttonLabel, (EventHandler<DialogClickEventArgs>)null);
            if (!context.IsFinishing)
            {
                var dialog = builder.Show();
                var btnPositive = dialog.GetButton((int)DialogButtonType.Positive);

                btnPositive.Click += delegate {
                    // The action runs before Dismiss, so if the action throws, the dialog stays
                    // open.
                    action();
                    dialog.Dismiss();
                };
            }
        }           
    }
}
