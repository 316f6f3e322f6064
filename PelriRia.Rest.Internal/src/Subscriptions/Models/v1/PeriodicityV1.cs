/*
 * From Year 1 to Day 5, a larger value is a shorter period, with None at 0; the values match
 * PeriodicityV2 one for one.
 */
namespace PelriRia.Rest.Internal.Subscriptions.Models.v1
{
    public enum PeriodicityV1
    {
        None = 0,
        Year = 1,
        Semester = 2,
        Month = 3,
        Week = 4,
        Day = 5
    }
}
