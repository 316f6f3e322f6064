/*
 * Carries one edito item, identified by Guid, as returned by GetEditoItemByIdAsync. Besides
 * ImageKey, it holds a separate key string for each image variant named in its properties,
 * including WebP forms of XL, M and S, plus CtaText and CtaUrl.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace PelriRia.Rest.Internal.Cms.Models.v1
{
  public class EditoItemOutputModel
  {
    public Guid Id { get; set; }
    public string Title { get; set; }
    public string SubTitle { get; set; }
    public int BrandId { get; set; }
    public string ImageKey { get; set; }
    public string ImageKeyOriginalM { get; set; }
    public string ImageKeyOriginalS { get; set; }
    public string ImageKeyXL { get; set; }
    public string ImageKeyM { get; set; }
    public string ImageKeyS { get; set; }
    public string ImageKeyXL_WebP { get; set; }
    public string ImageKeyM_WebP { get; set; }
    public string ImageKeyS_WebP { get; set; }
    public string CtaText { get; set; }
    public string CtaUrl { get; set; }
  }
}
