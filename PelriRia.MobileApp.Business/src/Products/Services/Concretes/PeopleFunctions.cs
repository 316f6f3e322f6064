/*
 * String constants that name contributor roles. The values are used exactly as written, and the
 * Translator value is in a different language from its constant name.
 */
namespace PelriRia.MobileApp.Business.Products.Services.Concretes
{
public static class PeopleFunctions
{
    public const string Narrator = "narrator";
    public const string Author = "author";        
    public const string Translator = "traducteur";
    public const string Illustrator = "illustrator";
    public const string Compositor = "compositor";
    public const string Photographer = "photographer";
    public const string Scenarist = "scenarist";
    public const string Cartoonist = "cartoonist";
}
}
