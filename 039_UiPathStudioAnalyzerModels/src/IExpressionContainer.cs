using System.Collections.Generic;

namespace UiPath.Studio.Analyzer.Models;

/// <summary>
/// An element that holds expressions (its arguments and properties) and may nest other holders.
/// </summary>
public interface IExpressionContainer : IWorkflowElement
{
    IEnumerable<IWorkflowElement> GetExpressions();
    IEnumerable<IExpressionContainer> GetChildExpressionContainers();
}
