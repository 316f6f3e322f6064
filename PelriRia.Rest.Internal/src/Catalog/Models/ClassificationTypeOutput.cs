/*
 * Carries a classification type as an id, a name and a label.
 */
namespace PelriRia.Rest.Internal.Catalog.Models
{
  public class ClassificationTypeOutput
  {
    public int Id { get; set; }
    public string Name { get; set; }
    public string Label { get; set; }
  }
}
