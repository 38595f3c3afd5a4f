/*
 * Marks a type helper that exposes an argument CLR type.
 */
namespace UiPath.Studio.Workflow.Shared.Presentation.TypeHelper;

public interface IArgumentType
{
    Type ArgumentType { get; }
}
