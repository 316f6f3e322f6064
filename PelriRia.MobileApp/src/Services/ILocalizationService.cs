/*
 * Provides MvvmCross language binders, one global and one looked up by view model name.
 */
namespace PelriRia.MobileApp.Services
{
    using MvvmCross.Localization;

    public interface ILocalizationService
    {
        IMvxLanguageBinder GlobalResource { get; }

        IMvxLanguageBinder GetResourcesForViewModel(string viewModelName);
    }
}
