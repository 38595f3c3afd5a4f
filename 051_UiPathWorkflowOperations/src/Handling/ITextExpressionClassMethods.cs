using System.Activities;
using System.Activities.Expressions;
using System.Collections.Generic;

namespace UiPath.Workflow.Operations.Handling
{
    /// <summary>
    /// The namespaces a workflow imports and the assemblies it refers to (TextExpression's attached
    /// properties on the workflow's implementation), behind an interface so cleanups can be given it.
    /// </summary>
    public interface ITextExpressionClassMethods
    {
        IList<string> GetNamespacesForImplementation(ActivityBuilder activityBuilder);

        IList<AssemblyReference> GetReferencesForImplementation(ActivityBuilder activityBuilder);

        void SetNamespacesForImplementation(ActivityBuilder activityBuilder, IList<string> namespaces);

        void SetReferencesForImplementation(ActivityBuilder activityBuilder, IList<AssemblyReference> references);
    }
}
