/*
 * Place record read from the places service. Population and ParentId are nullable, so a place may
 * lack either value.
 */
namespace PelriRia.Rest.Internal.Places.Models
{
    public class Place
    {
        public int Id { get; set; }

        public string AsciiName { get; set; }

        public int? Population { get; set; }

        public double Longitude { get; set; }

        public double Latitude { get; set; }

        public int? ParentId { get; set; }

        public string TypeName { get; set; }

        public string Label { get; set; }
    }
}
