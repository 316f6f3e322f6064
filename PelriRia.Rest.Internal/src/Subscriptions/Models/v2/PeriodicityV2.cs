/*
 * Repeats PeriodicityV1 value for value from None 0 to Day 5, so an explicit cast between the two
 * keeps the meaning.
 */
namespace PelriRia.Rest.Internal.Subscriptions.Models.v2
{
    public enum PeriodicityV2
    {
        None = 0,
        Year = 1,
        Semester = 2,
        Month = 3,
        Week = 4,
        Day = 5
    }
}
