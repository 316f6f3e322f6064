/*
 * Carries an image URL, a title and a selection page name.
 */
namespace PelriRia.Rest.Internal.Cms.Models.v1
{
  public class ImagePushContentModel
  {
    public string ImageUrl { get; set; }
    public string Title { get; set; }
    public string SelectionPageName { get; set; }
  }
}
