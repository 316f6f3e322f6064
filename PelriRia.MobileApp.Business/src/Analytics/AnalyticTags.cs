/*
 * Constant category and event names for in-app rating analytics. One category pairs with the popup
 * shown, accept, later and never events.
 */
namespace PelriRia.MobileApp.Business.Analytics
{
public static class AnalyticTags
{
    public const string InAppRating_CategoryName = "InAppRating";
    public const string InAppRating_PopupShownEvent = "PopupShown";
    public const string InAppRating_TapAcceptEvent = "TapAccept";
    public const string InAppRating_TapLaterEvent = "TapLater";
    public const string InAppRating_TapNeverEvent = "TapNever";
}
}
