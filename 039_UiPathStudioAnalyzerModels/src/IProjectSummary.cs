using System.Collections.Generic;
using UiPath.Studio.Activities.Api.Analyzer.InspectionObjects;

namespace UiPath.Studio.Analyzer.Models;

/// <summary>
/// What the project file says about the project.
/// </summary>
public interface IProjectSummary : IInspectionObject
{
    string Directory { get; }
    string ProjectFilePath { get; }
    string EntryPointName { get; }
    string ExpressionLanguage { get; }
    string ProjectOutputType { get; }
    string ProjectProfileType { get; }
    string AutomationHubIdeaUrl { get; }
    bool SupportsPersistence { get; }
    IReadOnlyCollection<ITemplateModel> Templates { get; }
    IReadOnlyCollection<string> Tags { get; }
    IReadOnlyCollection<IPackageReference> PackageReferences { get; }
}
