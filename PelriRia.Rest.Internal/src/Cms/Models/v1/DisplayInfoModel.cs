/*
 * Models one display info as returned by GetDisplayInfosForZoneAsync. It refers to a template
 * control and a source output provider, each described by id, name, label and view path.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace PelriRia.Rest.Internal.Cms.Models.v1
{
  public class DisplayInfoTemplateControlOutputModel
  {
    public int Id { get; set; }
    public string Name { get; set; }
    public string Label { get; set; }
    public string ViewPath { get; set; }
  }
  public class DisplayInfoSourceOutputProviderOutputModel
  {
    public int Id { get; set; }
    public string Name { get;set; }
    public string Label { get; set; }
    public string ViewPath { get; set; }
  }

  [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
  public class DisplayInfoOutputModel
  {
    public Guid Id { get; set; }
    public DisplayInfoTemplateControlOutputModel TemplateControl { get; set; }
    public DisplayInfoSourceOutputProviderOutputModel SourceOutputProvider { get; set; }
    public DateTime? StartDate { get; set; }
    public int Index { get; set; }
    public string Name { get; set; }
    /// <summary>
    /// This property is typed as object, so no shape is fixed here; callers must inspect whatever
    /// value deserialization produced.
    /// </summary>
    public object InputSourceProvider { get; set; }
    public IDictionary<string, object> TemplateFieldsValue { get; set; }
    /// <summary>
    /// This property is nullable, so callers must handle a missing group id as well as a set one.
    /// </summary>
    public int? RestrictGroupId { get; set; }
  }
}
