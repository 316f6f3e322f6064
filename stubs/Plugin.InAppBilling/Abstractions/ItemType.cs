// Stand-in for Plugin.InAppBilling.Abstractions.ItemType.
namespace Plugin.InAppBilling.Abstractions
{
    public enum ItemType
    {
        Subscription,
    }
}
