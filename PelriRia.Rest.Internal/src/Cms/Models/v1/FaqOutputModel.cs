/*
 * Carries one FAQ section with Name, the NameEN, NameES and NameAR variants, and its questions.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelriRia.Rest.Internal.Cms.Models.v1
{
  public class FaqOutputModel
  {
    public FaqOutputModel()
    {
      // FaqQuestions starts as an empty sequence, so a newly built model enumerates without a null
      // check.
      FaqQuestions = Enumerable.Empty<FaqQuestionOutputModel>();
    }

    public int Id { get; set; }
    public string Label { get; set; }
    public string Name { get; set; }
    public string NameEN { get; set; }
    public string NameES { get; set; }
    public string NameAR { get; set; }
    public IEnumerable<FaqQuestionOutputModel> FaqQuestions { get; set; }
  }
}
