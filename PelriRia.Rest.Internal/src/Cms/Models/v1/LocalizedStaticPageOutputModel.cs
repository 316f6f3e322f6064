/*
 * Carries a static page as returned by both GetLocalizedStaticPageAsync overloads: content, label,
 * name and script text.
 */
namespace PelriRia.Rest.Internal.Cms.Models.v1
{
  public class LocalizedStaticPageOutputModel
  {
    public string Content { get; set; }
    public string Label { get; set; }
    public string Name { get; set; }
    public string JsScript { get; set; }
  }
}
