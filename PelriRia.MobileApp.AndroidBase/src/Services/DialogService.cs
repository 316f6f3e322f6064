/*
 * Shows native Android alert dialogs for shared code, building each one on the main thread against
 * the activity MvvmCross reports as topmost. The fire-and-forget methods post the dialog and
 * return at once, and outcomes reach the caller through its Action callbacks. The choice and text
 * prompt methods instead return a task backed by a TaskCompletionSource that a button handler
 * completes, so an awaiting caller resumes only after a button is pressed.
 */
using Android.App;
using Android.Content;
using Android.Net;
using Android.Views;
using Android.Widget;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Platforms.Android;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using PelriRia.MobileApp.AndroidBase.Controls;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.Services;

namespace PelriRia.MobileApp.AndroidBase.Services
{
    public class DialogService : IDialogService
    {
        /// <summary>
        /// Resolved on each read, so it gives whichever activity is on top at that moment.
        /// </summary>
        private Activity CurrentTopActivity
        {
            get
            {
                return Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            }
        }

        private IMvxMainThreadAsyncDispatcher Dispatcher
        {
            get
            {
                return Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>();
            }
        }

        public void ShowAlertDialog(string title, string message, string firstButtonText, Action firstButtonAction = null, string secondButtonText = null, Action secondButtonAction = null)
        {
            var dispatcher = Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>();
            var currentTopActService = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>();
            // The activity is captured on the calling thread before dispatching, so the dialog
            // attaches to the activity that was on top when the call was made.
            var activity = currentTopActService.Activity;

            // The dispatcher's task is not awaited, so this method returns before the dialog
            // appears.
            dispatcher.ExecuteOnMainThreadAsync(() =>
            {
                AlertDialog.Builder alertDialog = new AlertDialog.Builder(activity);
                alertDialog.SetTitle(title);
                alertDialog.SetMessage(message);
                alertDialog.SetPositiveButton(firstButtonText, (sender, args) =>
                {
                    firstButtonAction?.Invoke();
                });
                // The negative button is added only when its text is not blank; the positive
                // button is always present, even when its action is null.
                if (!string.IsNullOrWhiteSpace(secondButtonText))
                {
                    alertDialog.SetNegativeButton(secondButtonText, (sender, args) => { secondButtonAction?.Invoke(); });
                }
                alertDialog.Create().Show();
            });
        }

        public Task<string> ShowSingleChoiceActionSheetDialog(string title, List<string> choices, string cancelButtonText, Action cancelButtonAction = null)
        {
            var taskCompletionSource = new TaskCompletionSource<string>();

            Dispatcher.ExecuteOnMainThreadAsync(() =>
            {
                // Here the activity is read inside the main-thread action, at the moment the
                // dialog is built.
                AlertDialog.Builder builder = new AlertDialog.Builder(CurrentTopActivity);

                builder.SetTitle(title)
                    .SetNegativeButton(cancelButtonText, delegate (Object s, DialogClickEventArgs a)
                    {
                        cancelButtonAction?.Invoke();
                        // Cancel resolves the task to an empty string rather than null.
                        taskCompletionSource.SetResult(string.Empty);
                        var ad = s as AlertDialog;
                        ad.Dismiss();
                    })
                    .SetSingleChoiceItems(choices.ToArray(), -1, delegate (object s, DialogClickEventArgs arg)
                    {
                        // Passing -1 as the checked item leaves nothing preselected. A tap
                        // completes the task at once with the tapped text, e.g. Which = 2 gives
                        // choices[2], and closes the dialog without an OK button.
                        taskCompletionSource.SetResult(choices[arg.Which]);
                        var ad = s as AlertDialog;
                        ad.Dismiss();
                    });

                builder.Create().Show();
            });

            // Only the cancel button or a list tap completes this task.
            return taskCompletionSource.Task;
        }

        /// <summary>
        /// On OK the task completes with the typed text, which may be empty. Cancel runs the
        /// callback and completes the task with null.
        /// </summary>
        public Task<string> ShowTextPromptDialog(string title, string description, string placeHolder, string okButtonText, string cancelButtonText, Action cancelButtonAction)
        {
            var dispatcher = Mvx.IoCProvider.Resolve<IMvxMainThreadDispatcher>();
            var currentTopActService = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>();
            var topActivity = currentTopActService.Activity;
            var taskCompletionSource = new TaskCompletionSource<string>();

            // Posted through Xamarin.Essentials MainThread rather than the MvvmCross dispatcher;
            // the activity was captured before posting.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(topActivity);
                LayoutInflater inflater = topActivity.LayoutInflater;
                // The prompt layout is inflated with no parent, and its input field shows the
                // placeholder as a hint until the user types.
                View promptView = inflater.Inflate(Resource.Layout.PromptDialogView, null);
                EditText textInput = promptView.FindViewById<EditText>(Resource.Id.inputEditText);
                textInput.Hint = placeHolder;

                alert.SetTitle(title);
                alert.SetMessage(description);
                alert.SetNegativeButton(cancelButtonText, delegate (Object s, DialogClickEventArgs args)
                {
                    cancelButtonAction?.Invoke();
                    taskCompletionSource.SetResult(null);
                });

                alert.SetPositiveButton(okButtonText, delegate (Object s, DialogClickEventArgs arg)
                {
                    var text = textInput.Text;
                    // The text is read when OK is pressed, so it holds the field's final contents.
                    taskCompletionSource.SetResult(text);
                });

                alert.SetView(promptView);
                alert.Create()?.Show();
            });

            return taskCompletionSource.Task;
        }

        public void ShowAppRatingDialog(string title, string message, string acceptButtonText, Action onAppRatingAccept, string laterButtonText, Action onAppRatingLater, string neverButtonText, Action onAppRatingNever)
        {
            var dispatcher = Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>();
            var top = Mvx.Resolve<IMvxAndroidCurrentTopActivity>();
            var act = top.Activity;

            dispatcher.ExecuteOnMainThreadAsync(() =>
            {
                AlertDialog.Builder alertDialog = new AlertDialog.Builder(act);
                alertDialog.SetTitle(title);
                alertDialog.SetMessage(message);
                // Accept runs the caller's callback first, then tries to open the store listing
                // through a market URI built from the top activity's package name.
                alertDialog.SetPositiveButton(acceptButtonText, (sender, args) =>
                {
                    onAppRatingAccept?.Invoke();
                    var intent = new Intent(Intent.ActionView);
                    // top.Activity is read again at click time, so the intent starts from
                    // whichever activity is on top then.
                    intent.SetData(Android.Net.Uri.Parse("market://details?id=" + top.Activity.PackageName));
                    try
                    {
                        // If no app handles the market URI, ActivityNotFoundException is
                        // swallowed; the accept callback has already run.
                        top.Activity.StartActivity(intent);
                    }
                    catch (ActivityNotFoundException)
                    {
                    }
                });
                alertDialog.SetNegativeButton(laterButtonText, (sender, args) => { onAppRatingLater?.Invoke(); });
                // The three choices use the positive, negative and neutral button slots, with
                // "never" on the neutral one.
                alertDialog.SetNeutralButton(neverButtonText, (sender, args) => { onAppRatingNever?.Invoke(); });
                alertDialog.Create().Show();
            });
        }

        public void ShowCustomUnsubscribedDialogForAndroid(CountryConfigPopupModel popupModel)
        {
            var dispatcher = Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>();
            var top = Mvx.Resolve<IMvxAndroidCurrentTopActivity>();
            var act = top.Activity;

            dispatcher.ExecuteOnMainThreadAsync(() =>
            {
                // UnsubscribedUsersView builds its content from the popup model; this method only
                // constructs it and shows it on the main thread.
                var dialog = new UnsubscribedUsersView(act, popupModel);
                dialog.Show();
            });
        }
    }
}
