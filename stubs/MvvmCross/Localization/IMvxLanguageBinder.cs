// Replacement of MvvmCross IMvxLanguageBinder: the texts of one type.
namespace MvvmCross.Localization
{
    public interface IMvxLanguageBinder
    {
        string GetText(string entryKey);
    }
}
