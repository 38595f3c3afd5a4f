/*
 * An If activity: its condition argument and its then and else activities.
 */
namespace UiPath.Studio.Analyzer.Models;

public interface IIfElseModel : IActivityModel
{
    IArgumentModel Condition { get; }
    IActivityModel ThenBlock { get; }
    IActivityModel ElseBlock { get; }
}
