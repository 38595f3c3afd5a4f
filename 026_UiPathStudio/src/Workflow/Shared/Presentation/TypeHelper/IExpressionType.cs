/*
 * Marks a type helper that exposes an expression CLR type.
 */
namespace UiPath.Studio.Workflow.Shared.Presentation.TypeHelper;

public interface IExpressionType
{
    Type ExpressionType { get; }
}
