using System.Collections.Generic;
using UiPath.Activities.Contracts.CodeAnalysis;

namespace UiPath.Studio.Workflow.CodeAnalysis
{
    /// <summary>
    /// Reads an expression of one language into its tokens.
    /// </summary>
    public interface IExpressionTokenizer
    {
        /// <summary>
        /// The identifiers and literals of the expression in the order written, each with how many
        /// argument lists it sits in; names listed in <paramref name="ignoredIdentifiers"/> are left out.
        /// </summary>
        IReadOnlyList<FlatExpressionToken> GetIdentifierAndLiteralList(string expression, IEnumerable<string> ignoredIdentifiers = null);

        /// <summary>
        /// The collection initializers the expression holds, as written.
        /// </summary>
        IReadOnlyList<string> GetCollectionInitializersList(string expression);
    }
}
