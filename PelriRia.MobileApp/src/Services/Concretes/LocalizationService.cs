using MvvmCross.Localization;

namespace PelriRia.MobileApp.Services.Concretes
{
	/// <summary>
	/// Language binders use the "PelriRia" namespace. The global binder is created on first use and
	/// then reused.
	/// </summary>
	public class LocalizationService : ILocalizationService
	{

		MvxLanguageBinder globalResource;
		public IMvxLanguageBinder GlobalResource
		{
			get
			{
				if (globalResource == null)
				{
					globalResource = new MvxLanguageBinder("PelriRia", "GlobalLocalization");
				}
				return globalResource;
			}
		}

		/// <summary>
		/// A new binder is created on every call, keyed by the view model name.
		/// </summary>
		public IMvxLanguageBinder GetResourcesForViewModel(string viewModelName)
		{
			return new MvxLanguageBinder("PelriRia", viewModelName);
		}
	}
}
