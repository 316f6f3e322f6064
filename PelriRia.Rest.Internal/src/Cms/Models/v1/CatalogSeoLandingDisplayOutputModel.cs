/*
 * Carries the catalog display of an SEO landing page: name, title, text, NbProducts and a
 * ProductSelectionInput.
 */
namespace PelriRia.Rest.Internal.Cms.Models.v1
{
  public class CatalogSeoLandingDisplayOutputModel
  {
    public string Name {get  ; set ; }
    public string Title { get; set; }
    public string Text { get; set; }
    public int NbProducts { get; set; }
    public ProductSelectionInput ProductSelectionInput { get; set; }
  }
}
