/*
 * Carries one display zone as returned by GetDisplayZonesByTypeAsync; Type is a plain int, not an
 * enum.
 */
namespace PelriRia.Rest.Internal.Cms.Models.v1
{
  public class DisplayZoneOutputModel
  {
    public int Id { get; set; }
    public string Label { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public int BrandId { get; set; }
    public int Type { get; set; }
  }
}
