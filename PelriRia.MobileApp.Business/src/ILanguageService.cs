/*
 * A single entry point for applying the app's language settings.
 */
namespace PelriRia.MobileApp.Business
{
public interface ILanguageService
{
    void ManageLanguage();
}
}
