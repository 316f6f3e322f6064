/*
 * Declares user dialogs: alerts, a three-choice rating prompt, a popup built from a
 * CountryConfigPopupModel, and text or single-choice prompts whose answer arrives as a Task of
 * string.
 */
using System;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Services;

namespace PelriRia.MobileApp.Services
{
    public interface IDialogService
    {
        /// <summary>
        /// Only the first button text is required; its action and both second-button parameters
        /// default to null.
        /// </summary>
        void ShowAlertDialog(string title, string message, string firstButtonText, Action firstButtonAction = null, string secondButtonText = null, Action secondButtonAction = null);
        void ShowAppRatingDialog(string title, string message, string acceptButtonText, Action onAppRatingAccept, string laterButtonText, Action onAppRatingLater, string neverButtonText, Action onAppRatingNever);
        void ShowCustomUnsubscribedDialogForAndroid(CountryConfigPopupModel popupModel);
        Task<string> ShowTextPromptDialog(string title, string description, string placeHolder, string okButtonText, string cancelButtonText, Action cancelButtonAction);
        Task<string> ShowSingleChoiceActionSheetDialog(string title, System.Collections.Generic.List<string> choices, string cancelButtonText, Action cancelButtonAction = null);
    }
}
