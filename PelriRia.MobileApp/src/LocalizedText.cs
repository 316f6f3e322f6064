/*
 * Gives static, read-only access to the reading-dialog texts. Each property is an expression body
 * that reads the same-named AppResources entry on every access. Nothing is cached here, so a
 * change in what AppResources returns shows at the next read.
 */
using PelriRia.MobileApp.Localization;

namespace PelriRia.MobileApp
{
    /// <summary>
    /// Texts of the reading dialogs, read from AppResources. Declared in this enclosing namespace so
    /// that callers in PelriRia.MobileApp.* find it before the instance class
    /// PelriRia.MobileApp.Localization.LocalizedText.
    /// </summary>
    public static class LocalizedText
    {
        /// <summary>
        /// The names match AppResources one for one, spellings included, so renaming either side
        /// breaks the build here rather than at run time.
        /// </summary>
        public static string PleaseWait => AppResources.PleaseWait;
        public static string Downloading => AppResources.Downloading;
        public static string Ok => AppResources.Ok;
        public static string NetworkUnreachable => AppResources.NetworkUnreachable;
        public static string NeedNetworkForDownload => AppResources.NeedNetworkForDownload;
        public static string TooManyDownloads => AppResources.TooManyDownloads;
        /// <summary>
        /// The no-credit popup is split into a title entry and a text entry, and the two are read
        /// separately.
        /// </summary>
        public static string DGVNoCreditPopupTitle => AppResources.DGVNoCreditPopupTitle;
        public static string DGVNoCreditPopupText => AppResources.DGVNoCreditPopupText;
        public static string CannotOpenBookPopupTitle => AppResources.CannotOpenBookPopupTitle;
        public static string PleaseSubcribe => AppResources.PleaseSubcribe;
        public static string ProductOnlyBuyable => AppResources.ProductOnlyBuyable;
        public static string ProductBadDRM => AppResources.ProductBadDRM;
        public static string CannotReadBook => AppResources.CannotReadBook;
        public static string ErrorOccured => AppResources.ErrorOccured;
        public static string CannotAccessToBook => AppResources.CannotAccessToBook;
        /// <summary>
        /// The download-error dialog also has its title and message as two separate entries, each
        /// read on its own.
        /// </summary>
        public static string ErrorDuringDownloadTitle => AppResources.ErrorDuringDownloadTitle;
        public static string ErrorDuringDownloadMessage => AppResources.ErrorDuringDownloadMessage;
        public static string Retry => AppResources.Retry;
        public static string Cancel => AppResources.Cancel;
        public static string CorruptedBook => AppResources.CorruptedBook;
        public static string Error => AppResources.Error;
    }
}
