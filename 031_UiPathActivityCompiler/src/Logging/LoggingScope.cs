using System;
using System.Diagnostics;

namespace UiPath.WorkflowProcessor.Common.Logging
{

    /// <summary>
    /// Tracks weighted progress through nested compilation steps; each scope's completion adds its
    /// RelativeWeight share to the parent, up to the root.
    /// </summary>
    public class LoggingScope : ILoggingScope
    {
        private const double CompleteScopeProgress = 100d;
        public LoggingScopeOptions Options { get; private set; }
        public LoggingScope Parent { get; private set; }
        public LoggingScope Root { get; private set; }
        public Logger Logger { get; private set; }
        public DateTime Start { get; private set; }
        public DateTime End { get; private set; }
        public double InitialParentCompletedPercent { get; private set; }
        public double CompletedPercent { get; private set; }
        public double OverallCompletedPercent => Root.CompletedPercent;
        public double RelativeWeight { get; private set; }
        public int DurationMs => Convert.ToInt32(End.Subtract(Start).TotalMilliseconds);
        public bool IsRoot => this == Root;
        public bool RootExceptionOccured { get; set; }

        internal LoggingScope()
        {
            CompletedPercent = 0;
            // A parentless scope counts for the whole 100 percent.
            RelativeWeight = CompleteScopeProgress;
            Logger = new Logger(this);
            Root = this;
        }

        public LoggingScope(LoggingScope parent, LoggingScopeOptions options) : this()
        {
            Options = options;
            Parent = parent;        
            // All scopes in a tree share one Root, which is also the lock used while completing.
            Root = Parent != null ? Parent.Root : this;
            // Recorded so completion can correct the parent for drift left by percentage
            // arithmetic.
            InitialParentCompletedPercent = Parent != null ? Parent.CompletedPercent : 0;

            RelativeWeight = GetRelativeWeight();

            Start = End = DateTime.Now;
            Logger = new Logger(this);
            // The root always logs a Start event, even with no begin message, so its Stop event
            // has a matching pair.
            if(!string.IsNullOrEmpty(Options.BeginMessage) || IsRoot)
                Logger.WriteLine(Options.BeginMessage, Options.Category, !IsRoot ? (Options.BeginMessageType ?? TraceEventType.Information) : TraceEventType.Start);
        }

        /// <summary>
        /// Runs the action inside this scope and completes the scope even when it throws; a failure
        /// marks the whole tree so no later completion is logged as success.
        /// </summary>
        public LoggingScope Execute(Action<LoggingScope> action)
        {
            try
            {
                action(this);
                return this;
            }
            catch (Exception)
            {
                // Locking on Root serialises progress updates from sibling scopes that run in
                // parallel.
                lock (Root)
                {
                    Root.RootExceptionOccured = true;
                }

                throw;
            }
            finally
            {
                lock (Root)
                {
                    Complete();
                }
            }
        }

        /// <summary>
        /// Explicit weight wins; otherwise the parent's 100 is split evenly and the last index
        /// takes the remainder. For example, a count of 3 gives 33.33, 33.33 and 33.34, so the
        /// three always add up to 100.
        /// </summary>
        private double GetRelativeWeight()
        {
            if (Options.ScopeWeight.HasValue)
                return Options.ScopeWeight.Value;

            if (Options.ScopeIndex.HasValue && Options.ScopeCount.HasValue)
            {
                if (Options.ScopeCount <= 1) return CompleteScopeProgress;

                var defaultPercent = CompleteScopeProgress / Options.ScopeCount.Value;
                return Options.ScopeIndex.Value < Options.ScopeCount.Value - 1
                    ? defaultPercent
                    : CompleteScopeProgress - defaultPercent * (Options.ScopeCount.Value - 1);
            }

            return CompleteScopeProgress;
        }

        /// <summary>
        /// Adds whatever is missing for the parent to reach InitialParentCompletedPercent +
        /// RelativeWeight. Overshoot is not taken back.
        /// </summary>
        private void RoundParentScopeCompletedPercent(ref double percentChange)
        {
            var roundingError = InitialParentCompletedPercent + RelativeWeight - Parent.CompletedPercent;
            if (roundingError <= 0) return;

            Parent.CompletedPercent += roundingError;
            percentChange += roundingError;
        }

        private void Complete()
        {
            // Once any scope in the tree has failed, progress stops moving and completion messages
            // are suppressed.
            var logCompleted = !Root.RootExceptionOccured;
            if (logCompleted)
            {
                var scope = this;
                const double percentOn100 = CompleteScopeProgress;
                var percentChange = percentOn100 - CompletedPercent;
                CompletedPercent = percentOn100;

                while (scope.Parent != null)
                {
                    // Scales the change by each level's weight. For example, 100 in a child with
                    // weight 50 adds 50 to its parent; if that parent has weight 20, it adds 10 to
                    // the grandparent.
                    percentChange = percentChange * scope.RelativeWeight / percentOn100;
                    scope.Parent.CompletedPercent += percentChange;

                    // Only the direct parent is rounded, because this scope's
                    // InitialParentCompletedPercent refers to that parent alone.
                    if (scope == this)
                    {
                        RoundParentScopeCompletedPercent(ref percentChange);
                    }

                    scope = scope.Parent;
                }
            }

            End = DateTime.Now;

            // The root always logs Stop. After a failure the Stop carries no message or category,
            // but it still has the duration.
            if (IsRoot)
                Logger.WriteLine(logCompleted ? Options.CompletedMessage : null, logCompleted ? Options.Category : null, TraceEventType.Stop, DurationMs);
            else if (logCompleted && !string.IsNullOrEmpty(Options.CompletedMessage))
                Logger.WriteLine(Options.CompletedMessage, Options.Category, Options.CompletedMessageType ?? TraceEventType.Information, DurationMs);
        }

        public void WriteLine(string message, string category = null, TraceEventType evType = TraceEventType.Information) => Logger.WriteLine(message, category, evType);

        public void WriteError(string message, string category = null) => Logger.WriteError(message, category);

        public override string ToString()
        {
            if (Options != null)
            {
                if (!string.IsNullOrEmpty(Options.CompletedMessage))
                {
                    if (!string.IsNullOrEmpty(Options.Category))
                        return Options.Category + ": " + Options.CompletedMessage;

                    return Options.CompletedMessage;
                }

                if (!string.IsNullOrEmpty(Options.BeginMessage))
                {
                    if (!string.IsNullOrEmpty(Options.Category))
                        return Options.Category + ": " + Options.BeginMessage;

                    return Options.BeginMessage;
                }
            }

            if (IsRoot)
                return "Root";

            return base.ToString();
        }
    }

    /// <summary>
    /// ScopeWeight is a share out of 100 of the parent. ScopeIndex and ScopeCount are used only
    /// when both are set.
    /// </summary>
    public class LoggingScopeOptions
    {
        public string Category { get; set; }
        public string BeginMessage { get; set; }
        public TraceEventType? BeginMessageType { get; set; }
        public string CompletedMessage { get; set; }
        public TraceEventType? CompletedMessageType { get; set; }
        public int? ScopeWeight { get; set; }
        public int? ScopeIndex { get; set; }
        public int? ScopeCount { get; set; }
        public string ScopeDocumentFileName { get; set; }
    }
}
