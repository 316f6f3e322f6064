namespace PelriRia.MobileApp.Localization {
    using System.Reflection;
    
    
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres choses, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class AppResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppResources() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PelriRia.MobileApp.Localization.AppResources", typeof(AppResources).GetTypeInfo().Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AccessDenied {
            get {
                return ResourceManager.GetString("AccessDenied", resourceCulture);
            }
        }
        
        internal static string AddFavoriteMessage {
            get {
                return ResourceManager.GetString("AddFavoriteMessage", resourceCulture);
            }
        }
        
        internal static string AddFavoriteTitle {
            get {
                return ResourceManager.GetString("AddFavoriteTitle", resourceCulture);
            }
        }
        
        internal static string AuthenticationFailed {
            get {
                return ResourceManager.GetString("AuthenticationFailed", resourceCulture);
            }
        }
        
        internal static string AuthorLabelFormat {
            get {
                return ResourceManager.GetString("AuthorLabelFormat", resourceCulture);
            }
        }
        
        internal static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        internal static string CannotAccessToBook {
            get {
                return ResourceManager.GetString("CannotAccessToBook", resourceCulture);
            }
        }
        
        internal static string CannotOpenBookPopupTitle {
            get {
                return ResourceManager.GetString("CannotOpenBookPopupTitle", resourceCulture);
            }
        }
        
        internal static string CannotReadBook {
            get {
                return ResourceManager.GetString("CannotReadBook", resourceCulture);
            }
        }
        
        internal static string CorruptedBook {
            get {
                return ResourceManager.GetString("CorruptedBook", resourceCulture);
            }
        }
        
        internal static string DGVNoCreditPopupText {
            get {
                return ResourceManager.GetString("DGVNoCreditPopupText", resourceCulture);
            }
        }
        
        internal static string DGVNoCreditPopupTitle {
            get {
                return ResourceManager.GetString("DGVNoCreditPopupTitle", resourceCulture);
            }
        }
        
        internal static string Downloading {
            get {
                return ResourceManager.GetString("Downloading", resourceCulture);
            }
        }
        
        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        internal static string ErrorDuringDownload {
            get {
                return ResourceManager.GetString("ErrorDuringDownload", resourceCulture);
            }
        }
        
        internal static string ErrorDuringDownloadMessage {
            get {
                return ResourceManager.GetString("ErrorDuringDownloadMessage", resourceCulture);
            }
        }
        
        internal static string ErrorDuringDownloadTitle {
            get {
                return ResourceManager.GetString("ErrorDuringDownloadTitle", resourceCulture);
            }
        }
        
        internal static string ErrorOccured {
            get {
                return ResourceManager.GetString("ErrorOccured", resourceCulture);
            }
        }
        
        internal static string ErrorSubscribe {
            get {
                return ResourceManager.GetString("ErrorSubscribe", resourceCulture);
            }
        }
        
        internal static string FileNotInSubcription {
            get {
                return ResourceManager.GetString("FileNotInSubcription", resourceCulture);
            }
        }
        
        internal static string FreeDays30 {
            get {
                return ResourceManager.GetString("FreeDays30", resourceCulture);
            }
        }
        
        internal static string HomeBannerButton {
            get {
                return ResourceManager.GetString("HomeBannerButton", resourceCulture);
            }
        }
        
        internal static string HomeBannerTitleLine1 {
            get {
                return ResourceManager.GetString("HomeBannerTitleLine1", resourceCulture);
            }
        }
        
        internal static string HomeBannerTitleLine2 {
            get {
                return ResourceManager.GetString("HomeBannerTitleLine2", resourceCulture);
            }
        }
        
        internal static string InstallationFailed {
            get {
                return ResourceManager.GetString("InstallationFailed", resourceCulture);
            }
        }
        
        internal static string LoadingFailed {
            get {
                return ResourceManager.GetString("LoadingFailed", resourceCulture);
            }
        }
        
        internal static string LoginButtonText {
            get {
                return ResourceManager.GetString("LoginButtonText", resourceCulture);
            }
        }
        
        internal static string NeedNetworkForAuth {
            get {
                return ResourceManager.GetString("NeedNetworkForAuth", resourceCulture);
            }
        }
        
        internal static string NeedNetworkForDownload {
            get {
                return ResourceManager.GetString("NeedNetworkForDownload", resourceCulture);
            }
        }
        
        internal static string NetworkUnreachable {
            get {
                return ResourceManager.GetString("NetworkUnreachable", resourceCulture);
            }
        }
        
        internal static string Ok {
            get {
                return ResourceManager.GetString("Ok", resourceCulture);
            }
        }
        
        internal static string PleaseSubcribe {
            get {
                return ResourceManager.GetString("PleaseSubcribe", resourceCulture);
            }
        }
        
        internal static string PleaseWait {
            get {
                return ResourceManager.GetString("PleaseWait", resourceCulture);
            }
        }
        
        internal static string ProductBadDRM {
            get {
                return ResourceManager.GetString("ProductBadDRM", resourceCulture);
            }
        }
        
        internal static string ProductOnlyBuyable {
            get {
                return ResourceManager.GetString("ProductOnlyBuyable", resourceCulture);
            }
        }
        
        internal static string PromoButtonText {
            get {
                return ResourceManager.GetString("PromoButtonText", resourceCulture);
            }
        }
        
        internal static string RegisterButtonText {
            get {
                return ResourceManager.GetString("RegisterButtonText", resourceCulture);
            }
        }
        
        internal static string RemoveFavoriteMessage {
            get {
                return ResourceManager.GetString("RemoveFavoriteMessage", resourceCulture);
            }
        }
        
        internal static string RemoveFavoriteTitle {
            get {
                return ResourceManager.GetString("RemoveFavoriteTitle", resourceCulture);
            }
        }
        
        internal static string RentalPriceDisplayFormat {
            get {
                return ResourceManager.GetString("RentalPriceDisplayFormat", resourceCulture);
            }
        }
        
        internal static string Retry {
            get {
                return ResourceManager.GetString("Retry", resourceCulture);
            }
        }
        
        internal static string TooManyDownloads {
            get {
                return ResourceManager.GetString("TooManyDownloads", resourceCulture);
            }
        }
    }
}
