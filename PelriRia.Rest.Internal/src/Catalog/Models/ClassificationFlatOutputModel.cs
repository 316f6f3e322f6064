/*
 * Carries one classification as a flat record; related classifications appear only as int ids in
 * Children and Parents.
 */
using System.Collections.Generic;

namespace PelriRia.Rest.Internal.Catalog.Models
{
  public class ClassificationFlatOutputModel
  {
    public int Id { get; set; }
    public string Name { get; set; }
    public string Label { get; set; }
    public IEnumerable<int> Children { get; set; }
    public IEnumerable<int> Parents { get; set; }
    public int SortOrder { get; set; }
  }
}
