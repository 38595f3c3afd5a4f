/*
 * Groups the string tags for process diagram elements into nested static classes by element kind:
 * tasks, start events, event-subprocess start events, intermediate catch and throw events, end
 * events and boundary events. Each value is a dot-separated path that begins with the element
 * kind. Start and boundary event tags add a second segment, Interrupting or NonInterrupting,
 * before the trigger name. The members are const, so their values are copied into every assembly
 * that reads them, and changing a value means rebuilding those assemblies.
 */
namespace System.Activities.Presentation.Common.Constants
{
    /// <summary>
    /// No two constants in this class share a value, so a tag string maps back to exactly one
    /// member; new values must stay unique to keep that true.
    /// </summary>
    public static class BpoTags
    {
        public static class Task
        {
            /// <summary>
            /// Task tags use the two-segment form Task.Kind, with no interrupting segment.
            /// </summary>
            public const string None = "Task.None";
            public const string Service = "Task.Service";
            public const string Send = "Task.Send";
            public const string Receive = "Task.Receive";
            public const string User = "Task.User";
            public const string Manual = "Task.Manual";
            public const string BusinessRule = "Task.BusinessRule";
            public const string Script = "Task.Script";
            public const string Subprocess = "Task.Subprocess";

            public const string Agentic = "Task.Agentic";

            /// <summary>
            /// This value differs from Subprocess, so code that compares against one tag does not
            /// match the other.
            /// </summary>
            public const string EventSubprocess = "Task.EventSubprocess";
        }

        /// <summary>
        /// Every tag here, None included, carries the Interrupting segment. The non-interrupting
        /// start variants are in EventSubProcessStartEvent instead.
        /// </summary>
        public static class StartEvent
        {
            public const string None = "StartEvent.Interrupting.None";
            public const string Message = "StartEvent.Interrupting.Message";
            public const string Timer = "StartEvent.Interrupting.Timer";
            public const string Conditional = "StartEvent.Interrupting.Conditional";
            public const string Signal = "StartEvent.Interrupting.Signal";
            public const string Multiple = "StartEvent.Interrupting.Multiple";
            public const string ParallelMultiple = "StartEvent.Interrupting.ParallelMultiple";
        }

        /// <summary>
        /// These values reuse the StartEvent prefix rather than a prefix named after this class, so
        /// they share one string space with StartEvent's tags. For example, Escalation is
        /// StartEvent.Interrupting.Escalation, a tag that StartEvent itself does not define. The
        /// class mixes non-interrupting variants with the interrupting Escalation, Error and
        /// Compensation.
        /// </summary>
        public static class EventSubProcessStartEvent
        {
            public const string NonInterruptingMessage = "StartEvent.NonInterrupting.Message";
            public const string NonInterruptingTimer = "StartEvent.NonInterrupting.Timer";
            public const string Escalation = "StartEvent.Interrupting.Escalation";
            public const string NonInterruptingEscalation = "StartEvent.NonInterrupting.Escalation";
            public const string NonInterruptingConditional = "StartEvent.NonInterrupting.Conditional";
            public const string NonInterruptingSignal = "StartEvent.NonInterrupting.Signal";
            public const string NonInterruptingMultiple = "StartEvent.NonInterrupting.Multiple";
            public const string NonInterruptingParallelMultiple = "StartEvent.NonInterrupting.ParallelMultiple";
            public const string Error = "StartEvent.Interrupting.Error";
            public const string Compensation = "StartEvent.Interrupting.Compensation";
        }

        public static class IntermediateEvent
        {
            /// <summary>
            /// Catch has no None member, while Throw does. Link appears on both the catch side and
            /// the throw side.
            /// </summary>
            public static class Catch
            {
                public const string Message = "IntermediateEvent.Catch.Message";
                public const string Timer = "IntermediateEvent.Catch.Timer";
                public const string Conditional = "IntermediateEvent.Catch.Conditional";
                public const string Link = "IntermediateEvent.Catch.Link";
                public const string Signal = "IntermediateEvent.Catch.Signal";
                public const string Multiple = "IntermediateEvent.Catch.Multiple";
                public const string ParallelMultiple = "IntermediateEvent.Catch.ParallelMultiple";
            }
            public static class Throw
            {
                public const string None = "IntermediateEvent.Throw.None";
                public const string Message = "IntermediateEvent.Throw.Message";
                public const string Escalation = "IntermediateEvent.Throw.Escalation";
                public const string Compensation = "IntermediateEvent.Throw.Compensation";
                public const string Link = "IntermediateEvent.Throw.Link";
                public const string Signal = "IntermediateEvent.Throw.Signal";
                public const string Multiple = "IntermediateEvent.Throw.Multiple";
            }
        }

        /// <summary>
        /// End event tags have no interrupting segment and take the form EndEvent.Trigger.
        /// </summary>
        public static class EndEvent
        {
            public const string None = "EndEvent.None";
            public const string Message = "EndEvent.Message";
            public const string Error = "EndEvent.Error";
            public const string Escalation = "EndEvent.Escalation";
            public const string Cancel = "EndEvent.Cancel";
            public const string Compensation = "EndEvent.Compensation";
            public const string Signal = "EndEvent.Signal";
            public const string Terminate = "EndEvent.Terminate";
            public const string Multiple = "EndEvent.Multiple";
        }

        public static class BoundaryEvent
        {
            /// <summary>
            /// None keeps the Interrupting segment in its value, as StartEvent.None does.
            /// </summary>
            public const string None = "BoundaryEvent.Interrupting.None";
            // Interrupting
            public const string Message = "BoundaryEvent.Interrupting.Message";
            public const string Timer = "BoundaryEvent.Interrupting.Timer";
            public const string Escalation = "BoundaryEvent.Interrupting.Escalation";
            public const string Conditional = "BoundaryEvent.Interrupting.Conditional";
            public const string Signal = "BoundaryEvent.Interrupting.Signal";
            public const string Multiple = "BoundaryEvent.Interrupting.Multiple";
            public const string ParallelMultiple = "BoundaryEvent.Interrupting.ParallelMultiple";

            /// <summary>
            /// Error, Cancel and Compensation exist only in interrupting form; the non-interrupting
            /// group below has no counterpart for any of them.
            /// </summary>
            public const string Error = "BoundaryEvent.Interrupting.Error";
            public const string Cancel = "BoundaryEvent.Interrupting.Cancel";
            public const string Compensation = "BoundaryEvent.Interrupting.Compensation";


            // Non-Interrupting
            public const string NonInterruptingMessage = "BoundaryEvent.NonInterrupting.Message";
            public const string NonInterruptingTimer = "BoundaryEvent.NonInterrupting.Timer";
            public const string NonInterruptingEscalation = "BoundaryEvent.NonInterrupting.Escalation";
            public const string NonInterruptingConditional = "BoundaryEvent.NonInterrupting.Conditional";
            public const string NonInterruptingSignal = "BoundaryEvent.NonInterrupting.Signal";
            public const string NonInterruptingMultiple = "BoundaryEvent.NonInterrupting.Multiple";
            public const string NonInterruptingParallelMultiple = "BoundaryEvent.NonInterrupting.ParallelMultiple";
        }
    }
}
