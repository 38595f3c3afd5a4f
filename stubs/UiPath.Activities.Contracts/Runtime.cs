// Stand-in for the activity contracts package: what a running workflow exposes to its activities
// (the orchestration server settings), how an invoked workflow's session is chosen, and the
// exception that carries a child workflow's failure.
namespace UiPath.Activities.Contracts
{
    public interface IOrchestratorSettings
    {
        /// <summary>The headers that tie a server call to the running job.</summary>
        IReadOnlyDictionary<string, string> GetHeaders();
    }

    public interface IWorkflowRuntime
    {
        IOrchestratorSettings OrchestratorSettings { get; }
    }

    public enum InvokeTargetSession
    {
        Default,
        Disabled,
        Main,
        New
    }

    /// <summary>The failure of a child workflow, with the type and stack trace it had there.</summary>
    public class ChildWorkflowException : Exception
    {
        private readonly string _stackTrace;

        public ChildWorkflowException(string message, Exception innerException, string type, string stackTrace)
            : base(message, innerException)
        {
            Type = type;
            _stackTrace = stackTrace;
        }

        public string Type { get; }

        public override string StackTrace => _stackTrace ?? base.StackTrace;
    }
}

namespace UiPath.Activities.Contracts.Telemetry
{
    /// <summary>Takes serialized telemetry from a workflow and sends it on; false when it cannot be read.</summary>
    public interface ITelemetryProxy
    {
        bool Send(string telemetry);
    }
}

namespace UiPath.Activities.Contracts.Persistence
{
    /// <summary>Marks an activity that persists the workflow (and so needs its variables serializable).</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class PersistentActivityAttribute : Attribute
    {
    }
}
