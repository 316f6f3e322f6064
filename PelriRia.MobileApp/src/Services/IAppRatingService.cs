/*
 * Contract for an app rating prompt with accept, later and never buttons, and for recording
 * reading time toward that prompt.
 */
using System;
using System.Threading.Tasks;

namespace PelriRia.MobileApp.Services
{
    public interface IAppRatingService
    {
        Task TryShowAppRatingPopup(string title, string message, string acceptButtonText, string laterButtonText, string neverButtonText);
        void TrySetActionDoneForAppRating(TimeSpan readingTime);
    }
}
