namespace UiPath.Studio.Analyzer.Models;

/// <summary>
/// A named member of a workflow or activity (variable, argument, property): its type is the
/// member's value type, its defined expression the text it is set to.
/// </summary>
public interface IMemberModel : IExpressionModel
{
}
