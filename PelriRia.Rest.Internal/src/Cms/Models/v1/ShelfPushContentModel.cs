/*
 * One shelf from GetShelves: a titled list of ProductGetModel items, with TotalCount kept as its
 * own field beside Products.
 */
using System;
using System.Collections.Generic;
using PelriRia.Rest.Models.Products;

namespace PelriRia.Rest.Internal.Cms.Models.v1
{
  public class ShelfPushContentModel
  {
    public Guid Id { get; set; }
    public string Title { get; set; }
    public int TotalCount { get; set; }
    public IEnumerable<ProductGetModel> Products { get; set; }
  }
}
