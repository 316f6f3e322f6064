// Replacement of MvvmCross IMvxTextProvider: texts by namespace, type and key.
namespace MvvmCross.Localization
{
    public interface IMvxTextProvider
    {
        /// <summary>Throws KeyNotFoundException when no text was loaded under these keys.</summary>
        string GetText(string namespaceKey, string typeKey, string name);
    }
}
