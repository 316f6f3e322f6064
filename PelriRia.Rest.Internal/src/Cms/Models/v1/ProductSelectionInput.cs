/*
 * Describes a product selection as carried by CatalogSeoLandingDisplayOutputModel. Int id lists
 * cover language, tag, theme, category, state, access type, owner and product. The scalar criteria
 * are nullable, so each can be absent.
 */
using System.Collections.Generic;

namespace PelriRia.Rest.Internal.Cms.Models.v1
{
  public class ProductSelectionInput
  {
    public string QuickSearch { get; set; }
    public string Title { get; set; }
    public IEnumerable<int> LanguageId { get; set; }
    public IEnumerable<int> TagId { get; set; }
    public IEnumerable<int> ThemeId { get; set; }
    public IEnumerable<int> CategoryId { get; set; }
    public IEnumerable<int> StateId { get; set; }
    public IEnumerable<int> AccessType { get; set; }
    public int? PriceGroup { get; set; }
    public bool? IsFree { get; set; }
    public bool? IsPublic { get; set; }
    public bool? IsAdultContent { get; set; }
    public bool? IsIndexable { get; set; }
    public bool? ShowFreeContent { get; set; }
    public bool? ShowBuyableContent { get; set; }
    public bool? ShowSubscriptionContent { get; set; }
    public bool? ShowMenu { get; set; }
    public bool? ShowContentInIframe { get; set; }
    public string DomainLanguage { get; set; }
    public IEnumerable<int> OwnerId { get; set; }
    public int? NbPages { get; set; }
    public int? NbPagesMin { get; set; }
    public int? NbPagesMax { get; set; }
    public IEnumerable<int> ProductId { get; set; }
    /// <summary>
    /// SortOrder is a string here, unlike the int SortOrder of the classification models.
    /// </summary>
    public string SortOrder { get; set; }
  }
}
