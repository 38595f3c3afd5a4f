using System.Collections.Generic;
using UiPath.Studio.Analyzer.Models;

namespace UiPath.Studio.Workflow.CodeAnalysis
{
    /// <summary>
    /// The expressions of one activity with the variables it declares, and the scopes of its child
    /// activities; the root scope also holds the workflow's arguments.
    /// </summary>
    public sealed class ExpressionsInScope
    {
        public IEnumerable<IVariableModel> OuterScopeArguments { get; set; } = new List<IVariableModel>();

        public IEnumerable<IVariableModel> Arguments { get; set; } = new List<IVariableModel>();

        public IEnumerable<IExpressionModel> Expressions { get; set; } = new List<IExpressionModel>();

        public List<ExpressionsInScope> ChildScopes { get; } = new();
    }
}
