/*
 * Abstraction for obtaining an expression compiler for a given expression language.
 */
using UiPath.Project;

namespace UiPath.Studio.Workflow.CodeAnalysis.Interfaces
{
    public interface IExpressionCompilerFactory
    {
        IExpressionCompiler Create(ExpressionLanguage language);
    }
}
