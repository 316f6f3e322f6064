/*
 * Offline change events carry a product id and date; the subtypes mark addition or removal.
 */
namespace PelriRia.MobileApp.Business.Offlines
{
    public class AddedToOfflineEvent : OfflineEvent
    {
    }

    public class RemovedFromOfflineEvent : OfflineEvent
    {
    }

    public class OfflineEvent
    {
        public int ProductId { get; set; }

        public System.DateTime EventDate { get; set; }
    }
}
