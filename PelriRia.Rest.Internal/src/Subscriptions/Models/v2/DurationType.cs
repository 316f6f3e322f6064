/*
 * Implicit values run from Day 0 to Year 3, the reverse of the Periodicity order, so casting
 * PeriodicityV2.Month (3) to DurationType gives Year.
 */
namespace PelriRia.Rest.Internal.Subscriptions.Models.v2
{
    public enum DurationType
    {
        Day,
        Week,
        Month,
        Year
    }
}
