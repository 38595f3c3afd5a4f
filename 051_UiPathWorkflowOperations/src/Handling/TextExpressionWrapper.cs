/*
 * Gives TextExpression's static accessors for a workflow's imported namespaces and assembly
 * references an instance form, so code that takes ITextExpressionClassMethods can be handed
 * another implementation. Each method passes its arguments on unchanged and returns what the
 * static call returns. The class has no fields, so one instance can serve any number of callers.
 */
using System.Activities;
using System.Activities.Expressions;
using System.Collections.Generic;

namespace UiPath.Workflow.Operations.Handling
{
    /// <summary>Passes <see cref="ITextExpressionClassMethods"/> on to the static <see cref="TextExpression"/>.</summary>
    public sealed class TextExpressionWrapper : ITextExpressionClassMethods
    {
        public IList<string> GetNamespacesForImplementation(ActivityBuilder activityBuilder) =>
            TextExpression.GetNamespacesForImplementation(activityBuilder);

        public IList<AssemblyReference> GetReferencesForImplementation(ActivityBuilder activityBuilder) =>
            TextExpression.GetReferencesForImplementation(activityBuilder);

        public void SetNamespacesForImplementation(ActivityBuilder activityBuilder, IList<string> namespaces) =>
            TextExpression.SetNamespacesForImplementation(activityBuilder, namespaces);

        public void SetReferencesForImplementation(ActivityBuilder activityBuilder, IList<AssemblyReference> references) =>
            TextExpression.SetReferencesForImplementation(activityBuilder, references);
    }
}
