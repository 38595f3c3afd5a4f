// Stand-in for the activity contracts package: expressions as tokens, and the kinds of providers
// activity packages contribute to the expression editor.
namespace UiPath.Activities.Contracts.CodeAnalysis
{
    public enum TokenType
    {
        Unknown,
        Identifier,
        Literal,
        Operator,
        Punctuation
    }

    /// <summary>One token of an expression, with how deep in parentheses it sits.</summary>
    public class FlatExpressionToken
    {
        public TokenType Type { get; set; }
        public string StringRepresentation { get; set; }
        public int DepthLevel { get; set; }
    }

    /// <summary>An expression as written, with its tokens.</summary>
    public abstract class UiPathExpression
    {
        public abstract string RawExpression { get; set; }
        public abstract string ExpressionType { get; set; }
        public abstract IEnumerable<FlatExpressionToken> GetTokens();
    }

    public abstract class ExpressionPreview
    {
    }

    public abstract class ExpressionPreviewProvider
    {
    }

    public abstract class ExpressionProvider
    {
    }

    public abstract class ExpressionContext
    {
    }
}

namespace UiPath.Activities.Contracts.Services
{
    public abstract class AutoCompleteService
    {
    }
}

namespace UiPath.Activities.Contracts.CommonScenarios
{
    public abstract class ActivityCategory
    {
    }

    public abstract class ContextDefinition
    {
    }

    public abstract class ScenarioDefinition
    {
    }
}
