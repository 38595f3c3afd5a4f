/*
 * Serializable ITemplateModel holding a template's path, its TemplateType and, for test templates,
 * a data variation path.
 */
using System;
using UiPath.Studio.Activities.Api.Analyzer.InspectionObjects;

namespace UiPath.Analyzer.Shared;

[Serializable]
public sealed class TemplateModel : ITemplateModel
 
{
    public string Path { get; set; }
    public TemplateType Type { get; set; }
    public string DataVariation { get; set; }
}
