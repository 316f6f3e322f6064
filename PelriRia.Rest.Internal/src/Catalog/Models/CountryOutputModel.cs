/*
 * Carries a country with a label and its IsoCode2 and IsoCode3 codes.
 */
namespace PelriRia.Rest.Internal.Catalog.Models
{
  public class CountryOutputModel
  {
    public int Id { get; set; }
    public string Label { get; set; }
    public string IsoCode2 { get; set; }
    public string IsoCode3 { get; set; }
  }
}
