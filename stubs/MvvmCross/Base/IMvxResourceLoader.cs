// Replacement of MvvmCross IMvxResourceLoader: reads the app's packaged text resources.
namespace MvvmCross.Base
{
    /// <summary>
    /// Given by the platform (MvxSetup registers it); the JSON localization reads its files through it.
    /// </summary>
    public interface IMvxResourceLoader
    {
        /// <summary>
        /// The text of the resource at a path such as "Localization/fr/HomeViewModel.json", or null
        /// when there is no such resource.
        /// </summary>
        string GetTextResource(string resourcePath);
    }
}
