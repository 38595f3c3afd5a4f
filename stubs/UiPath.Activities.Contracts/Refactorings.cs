// Stand-in for the activity contracts package: the refactorings an activities package offers to the
// IDE. The package names its entry point with RefactoringsAttribute; the entry point hands out the
// invoke-workflow refactoring, which builds the activity that invokes a workflow file.
using System.Activities;

namespace UiPath.Activities.Contracts
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class RefactoringsAttribute : Attribute
    {
        public RefactoringsAttribute(Type entryPoint)
        {
            EntryPoint = entryPoint;
        }

        /// <summary>A <see cref="Refactorings"/> type with a parameterless constructor.</summary>
        public Type EntryPoint { get; }
    }

    public abstract class Refactorings
    {
        public abstract InvokeWorkflowRefactoring InvokeWorkflow { get; }
    }

    public abstract class InvokeWorkflowRefactoring
    {
        /// <summary>The activity that invokes the workflow file at the given (relative) path.</summary>
        public abstract Activity CreateInvokeActivity(string workflowFilePath);

        /// <summary>As <see cref="CreateInvokeActivity"/>, passing the given arguments to the invoked workflow.</summary>
        public abstract Activity TryCreateInvokeActivityWithArguments(string workflowFilePath, Dictionary<string, Argument> arguments);
    }
}
