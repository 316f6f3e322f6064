// Stand-in for Plugin.InAppBilling.Abstractions.PurchaseError.
namespace Plugin.InAppBilling.Abstractions
{
    /// <summary>
    /// Only two of the plugin's errors are declared, so their numbers differ from the plugin's.
    /// </summary>
    public enum PurchaseError
    {
        GeneralError,
        AlreadyOwned,
    }
}
