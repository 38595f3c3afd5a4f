// Stand-in for the coded-workflows runtime package: the base class and attribute of a coded workflow,
// the services a running coded workflow reaches (workflow invocation, the service container), the
// activity that runs a coded workflow inside a workflow (the entry point wrappers 018 generates), and the
// object repository descriptor contracts that the code generated for a project (005) compiles against.
using System.Activities;
using System.Reflection;

namespace UiPath.CodedWorkflows
{
    /// <summary>Marks the method a coded workflow runs.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class WorkflowAttribute : Attribute
    {
    }

    /// <summary>Base of a project's generated CodedWorkflow class: the services the runtime hands a coded workflow.</summary>
    public abstract class CodedWorkflowBase
    {
        protected Interfaces.ICodedWorkflowServices services;
    }

    /// <summary>
    /// An activity whose work is a task: the task runs from BeginExecute, and the action it returns
    /// sets the activity's outputs in EndExecute.
    /// </summary>
    public abstract class AsyncTaskCodedWorkflowActivity : AsyncCodeActivity
    {
        protected abstract Task<Action<AsyncCodeActivityContext>> ExecuteAsync(AsyncCodeActivityContext context, CancellationToken cancellationToken);

        protected override IAsyncResult BeginExecute(AsyncCodeActivityContext context, AsyncCallback callback, object state)
        {
            var task = ExecuteAsync(context, CancellationToken.None);
            task.ContinueWith(_ => callback?.Invoke(task), TaskScheduler.Default);
            return task;
        }

        protected override void EndExecute(AsyncCodeActivityContext context, IAsyncResult result) =>
            ((Task<Action<AsyncCodeActivityContext>>)result).GetAwaiter().GetResult()?.Invoke(context);
    }

    /// <summary>Names the library assembly a workflow runs from.</summary>
    public interface ILibraryAssemblyProvider
    {
        string GetLibraryAssemblyName(Assembly assembly);
    }
}

namespace UiPath.CodedWorkflows.Utils
{
    /// <summary>Prepares a coded workflow before an activity runs it.</summary>
    public static class CodedWorkflowHelper
    {
        /// <summary>
        /// Checks the coded workflow and the context it runs in; this stand-in runs no robot, so there
        /// is no service host whose services it could hand the workflow.
        /// </summary>
        public static void Initialize(CodedWorkflowBase codedWorkflow, ActivityContext context)
        {
            ArgumentNullException.ThrowIfNull(codedWorkflow);
            ArgumentNullException.ThrowIfNull(context);
        }
    }
}

namespace UiPath.CodedWorkflows.Interfaces
{
    /// <summary>The services a running coded workflow reaches.</summary>
    public interface ICodedWorkflowServices
    {
        IWorkflowInvocationService WorkflowInvocationService { get; }

        IContainer Container { get; }
    }

    /// <summary>Runs a workflow of the project by its path and returns its output arguments by name.</summary>
    public interface IWorkflowInvocationService
    {
        IDictionary<string, object> RunWorkflow(string workflowFilePath, IDictionary<string, object> inputArguments, TimeSpan? timeout, bool isolated, object targetSession, string assemblyName);
    }

    /// <summary>The runtime's service container.</summary>
    public interface IContainer
    {
        T Resolve<T>();
    }
}

namespace UiPath.CodedWorkflows.DescriptorIntegration
{
    /// <summary>An object repository screen.</summary>
    public interface IScreenDescriptor
    {
    }

    /// <summary>An object repository element.</summary>
    public interface IElementDescriptor
    {
    }

    /// <summary>Where a screen is defined in the object repository.</summary>
    public interface IScreenDescriptorDefinition
    {
    }

    /// <summary>Where an element is defined in the object repository.</summary>
    public interface IElementDescriptorDefinition
    {
    }
}
