/*
 * Declares a parameterless visit entry point and the four kinds an arithmetic token can have.
 */
namespace UiPath.Studio.Workflow.CodeAnalysis.Contracts
{
    public interface ISyntaxVisitor
    {
        void Visit();
    }

    public enum ArithmeticTokenType
    {
        Literal,
        Operator,
        Parenthesis,
        Placeholder
    }
}
