/*
 * Carries an SEO landing page as returned by GetSeoLandingPageByNameAsync. It holds text and meta
 * fields, theme, category and affiliate id lists, and a breadcrumb trail of
 * SeoLandingPageBreadCrum items.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace PelriRia.Rest.Internal.Cms.Models.v1
{
  /// <summary>
  /// One breadcrumb step, with an int LevelId next to its title and URL.
  /// </summary>
  public class SeoLandingPageBreadCrum
  {
    public int LevelId { get ; set ; }
    public string Title { get ; set ; }
    public string Url { get ; set ; }
  }

  [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
  public class SeoLandingPageOutputModel
  {
    public Guid Id { get; set; }
    public string Name { get; set; }
    public string Title { get; set; }
    public string Path { get; set; }
    public string LanguageIsoCode { get; set; }
    public string Text { get; set; }
    public string MetaKeywords { get; set; }
    public string MetaDescription { get; set; }
    public string MetaTitle { get; set; }
    public IEnumerable<int> ThemeIds { get; set; }
    public IEnumerable<int> CategoryIds { get; set; }
    public IEnumerable<int> AffiliatesIds { get; set; }
    public IEnumerable<SeoLandingPageBreadCrum> BreadCrumbs { get; set; }
    /// <summary>
    /// ReduceAt, Enabled and NoIndex are nullable, so callers must handle null as well as actual
    /// values.
    /// </summary>
    public int? ReduceAt { get; set; }
    public bool? Enabled { get; set; }
    public bool? NoIndex { get; set; }
    public string Display { get; set; }
  }
}
