using System;
using System.Collections.Generic;
using System.Linq;
using UiPath.Studio.Analyzer.Models;

namespace UiPath.Studio.Workflow.CodeAnalysis
{
    public static class WorkflowTreeBuilder
    {
        /// <summary>
        /// The scope of an activity: its variables, the expressions it holds (with those of the
        /// containers that are not activities), and one child scope per child activity. A given
        /// parent gets the scope among its children. Null for no activity.
        /// </summary>
        public static ExpressionsInScope GetRootScope(IActivityModel activity, ExpressionsInScope parent, IEnumerable<IVariableModel> outerScopeArguments)
        {
            if (activity is null)
            {
                return null;
            }

            var scope = new ExpressionsInScope
            {
                OuterScopeArguments = outerScopeArguments ?? Array.Empty<IVariableModel>(),
                Arguments = activity.Variables ?? (IEnumerable<IVariableModel>)Array.Empty<IVariableModel>(),
                Expressions = GetExpressions(activity).ToList()
            };
            parent?.ChildScopes.Add(scope);

            foreach (var child in activity.Children ?? Array.Empty<IActivityModel>())
            {
                GetRootScope(child, scope, null);
            }

            return scope;
        }

        private static IEnumerable<IExpressionModel> GetExpressions(IExpressionContainer container)
        {
            foreach (var expression in container.GetExpressions()?.OfType<IExpressionModel>() ?? Enumerable.Empty<IExpressionModel>())
            {
                yield return expression;
            }

            foreach (var child in container.GetChildExpressionContainers() ?? Enumerable.Empty<IExpressionContainer>())
            {
                if (child is IActivityModel)
                {
                    continue;
                }

                foreach (var expression in GetExpressions(child))
                {
                    yield return expression;
                }
            }
        }
    }
}
