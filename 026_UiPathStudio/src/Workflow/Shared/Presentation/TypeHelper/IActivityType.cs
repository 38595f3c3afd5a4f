/*
 * Marks a type helper that exposes an activity CLR type.
 */
namespace UiPath.Studio.Workflow.Shared.Presentation.TypeHelper;

public interface IActivityType
{
    Type ActivityType { get; }
}
