/*
 * Carries one FAQ question with its answer, an IsoCode and the int FaqSectionId.
 */
namespace PelriRia.Rest.Internal.Cms.Models.v1
{
  public class FaqQuestionOutputModel
  {
    public string Question { get; set; }
    public string Answer { get; set; }
    public string IsoCode { get; set; }
    public int FaqSectionId { get; set; }
  }
}
