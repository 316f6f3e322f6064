// Replacement of MvvmCross MvxLanguageBinder.
namespace MvvmCross.Localization
{
    /// <summary>
    /// Reads from the registered IMvxTextProvider, resolved on first use.
    /// </summary>
    public class MvxLanguageBinder : IMvxLanguageBinder
    {
        private readonly string namespaceKey;
        private readonly string typeKey;
        private IMvxTextProvider textProvider;

        public MvxLanguageBinder(string namespaceKey, string typeKey)
        {
            this.namespaceKey = namespaceKey;
            this.typeKey = typeKey;
        }

        public string GetText(string entryKey)
        {
            textProvider ??= Mvx.IoCProvider.Resolve<IMvxTextProvider>();
            return textProvider.GetText(namespaceKey, typeKey, entryKey);
        }
    }
}
