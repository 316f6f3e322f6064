/*
 * Declares the supported languages, each tagged with its culture name, and string constants for
 * the namespace, resource folder, default language and shared resources.
 */
namespace PelriRia.MobileApp
{
    using System.ComponentModel;

    public enum Lang
    {
        [Description("en-EN")]
        En,
        [Description("fr-FR")]
        Fr,
    }

    public static class YSConstants
    {
        public const string GeneralNamespace = "PelriRia";
        public const string RootFolderForResources = "Localization";
        /// <summary>
        /// Matches the Description on Lang.En.
        /// </summary>
        public const string DefaultLanguage = "en-EN";
        public const string Shared = "Shared";
    }
}
