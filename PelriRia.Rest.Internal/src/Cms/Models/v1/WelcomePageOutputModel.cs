/*
 * Carries a partner's welcome page from GetWelcomePageByPartnerNameAsync. It holds title, text,
 * BackgroundType, a CtaText and CtaUrl pair, and Selections as strings.
 */
using System;
using System.Collections.Generic;

namespace PelriRia.Rest.Internal.Cms.Models.v1
{
  public class WelcomePageOutputModel
  {
    public Guid Id { get; set; }
    public string PartnerName { get; set; }
    public string Title { get; set; }
    public string Text { get; set; }
    public string BackgroundType { get; set; }
    public string CtaText { get; set; }
    public string CtaUrl { get; set; }
    public IEnumerable<string> Selections { get; set; }
  }
}
