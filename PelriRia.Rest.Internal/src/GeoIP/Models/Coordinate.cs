/*
 * Holds a longitude and latitude as doubles, as returned by GetCoordinateAsync.
 */
namespace PelriRia.Rest.Internal.GeoIP.Models
{
  public class Coordinate
  {
    public double Longitude { get; set; }
    public double Latitude { get; set; }
  }
}
