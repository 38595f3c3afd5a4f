namespace UiPath.Studio.Analyzer.Models;

/// <summary>
/// An expression as written in the workflow.
/// </summary>
public interface IExpressionModel : IWorkflowElement
{
    string DefinedExpression { get; }
    string DefaultValue { get; }
}
