namespace UiPath.Studio.Analyzer.Models;

/// <summary>
/// A file of the project, by its path relative to the project folder.
/// </summary>
public interface IFileModel : IInspectionObject
{
    string RelativePath { get; }
}
