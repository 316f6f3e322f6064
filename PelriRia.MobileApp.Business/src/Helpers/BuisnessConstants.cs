namespace PelriRia.MobileApp.Business.Helpers
{
    /// <summary>
    /// String keys shared across the app; changing a value loses access to data stored under the
    /// old one.
    /// </summary>
    public class BuisnessConstants
    {
        public const string StartBackgroundDownload = "StartBackgroundDownload";

        // Contain a dictionnary that map userId => productId, isStared,revisionNumber and a dictionnary that map revisionNumber with downloadId 
        public const string ProductDownloadBaseKey = "ProductDownloadsInfo";
    }
}
