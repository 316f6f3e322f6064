// Replacement of MvvmCross IMvxTextProviderBuilder.
namespace MvvmCross.Localization
{
    public interface IMvxTextProviderBuilder
    {
        IMvxTextProvider TextProvider { get; }

        /// <summary>Loads the texts of one language folder over those already loaded.</summary>
        void LoadResources(string whichLocalizationFolder);
    }
}
