using System.Activities;

namespace UiPath.Studio.Analyzer.Models;

public interface IArgumentModel : IMemberModel
{
    ArgumentDirection Direction { get; }
    string DefaultValue { get; }
}
