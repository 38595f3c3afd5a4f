using UiPath.Project;
using UiPath.Project.ProjectData;

namespace UiPath.Studio.Workflow.Shared.EntryPoints;

public static class EntryPointsConstants
{
    public const string FileName = "entry-points.json";
}

public interface IEntryPointsFileGenerator
{
    Task<string> GenerateContent(ICollection<EntryPoint> entryPoints, ExpressionLanguage expressionLanguage);

    /// <summary>
    /// Appends to existing file all entrypoints that were removed in a previous edition before Autopilot is activated.
    /// </summary>
    Task Generate(ICollection<EntryPoint> entryPoints, string destinationFilePath, string propertyName, ExpressionLanguage expressionLanguage);
}
