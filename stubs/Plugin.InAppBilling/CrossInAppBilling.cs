// Stand-in for Plugin.InAppBilling's CrossInAppBilling: the store billing entry point.
using Plugin.InAppBilling.Abstractions;

namespace Plugin.InAppBilling
{
    public static class CrossInAppBilling
    {
        static readonly IInAppBilling current = new InAppBillingImplementation();

        /// <summary>The device has a store to ask; it answers unpaid (see InAppBillingImplementation).</summary>
        public static bool IsSupported => true;

        public static IInAppBilling Current => current;
    }
}
