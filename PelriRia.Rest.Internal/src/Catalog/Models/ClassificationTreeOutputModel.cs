/*
 * Carries one classification as a tree node: Children nests full nodes recursively, while parents
 * appear only as ids in AllParentsIds.
 */
using System.Collections.Generic;

namespace PelriRia.Rest.Internal.Catalog.Models
{
  public class ClassificationTreeOutputModel
  {
    public int Id { get; set; }
    public string Name { get; set; }
    public string Label { get; set; }
    public IEnumerable<ClassificationTreeOutputModel> Children { get; set; }
    public IEnumerable<int> AllParentsIds { get; set; }
    public int SortOrder { get; set; }
  }
}
