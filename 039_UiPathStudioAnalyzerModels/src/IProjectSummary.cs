using System.Collections.Generic;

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
    IReadOnlyCollection<string> Tags { get; }
    IReadOnlyCollection<IPackageReference> PackageReferences { get; }
}
