/*
 * Marks one part by its id with a start and an end value.
 */
namespace PelriRia.Rest.MobileApp.Models
{
    public class PartModel
    {
        public int Id { get; set; }
        public double Start { get; set; }
        public double End { get; set; }
    }
}
