/*
 * A catch clause: its exception type name and its handler activity.
 */
namespace UiPath.Studio.Analyzer.Models;

public interface ICatchBlockModel
{
    string ExceptionType { get; }
    IActivityModel Activity { get; }
}
