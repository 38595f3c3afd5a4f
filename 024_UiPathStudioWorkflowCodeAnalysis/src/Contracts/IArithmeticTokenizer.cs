/*
 * Contract for tokenizing an arithmetic expression; the C# preview variant also requires an
 * operator.
 */
namespace UiPath.Studio.Workflow.CodeAnalysis.Contracts
{
    public interface IArithmeticTokenizer
    {
        ArithmeticConditionTokenizerResult Parse(string expression);
        ArithmeticConditionTokenizerResult ParseForPreview(string expression);
    }
}
