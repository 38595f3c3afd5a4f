/*
 * Shared trigger names: an argument name, a stop-condition variable name, and a relative path to
 * the generated workflow file.
 */
using System.Dynamic;

namespace UiPath.Studio.Workflow.Shared.Triggers
{
    public static class TriggerConstants
    {
        public const string TriggerArgsArgumentName = "TriggerEventArgs";
        /// <summary>
        /// Declared readonly rather than const because Path.Combine runs at type initialization and
        /// uses the host's directory separator.
        /// </summary>
        public static readonly string GeneratedWorkflowRelativePath = System.IO.Path.Combine(".local", "generated", "Triggers.Generated.xaml");
        public const string ParallelStopConditionVariableName = "StopTriggersVariable";
    }
}
