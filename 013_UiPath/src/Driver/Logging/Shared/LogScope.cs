#pragma warning disable CS0436 // Type conflicts with imported type
namespace UiPath.Driver.Logging.Shared
{
    using System;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Prints log output when object is created and once the object is disposed. Use
    /// with extreme caution as creating/disposing an instance of this class is very expensive.
    /// </summary>
    internal class LogScope : IDisposable
    {
        private readonly string m_filePath;
        private readonly int m_lineNumber;
        private readonly string m_memberName;
        private readonly string m_scopeLabel;
        private readonly Stopwatch m_stopWatch;
        private readonly int m_scopeId;
        private static int s_scopeId;

        public LogScope(
            string scope = "", 
            bool enablePerformance = false,
            [CallerFilePath] string filePath = "",
            [CallerLineNumber] int lineNumber = 0,
            [CallerMemberName] string memberName = "")
        {
            // The modulo keeps the id below int.MaxValue. The increment has no lock, so concurrent
            // scopes can share an id.
            s_scopeId = (s_scopeId + 1) % int.MaxValue;
            this.m_scopeId = s_scopeId;
            // An empty label adds nothing to the message. A non-empty one is written as ":
            // <scope)>".
            this.m_scopeLabel = (scope == string.Empty) ? string.Empty : ": <" + scope + ")>";
            this.m_filePath = filePath;
            this.m_lineNumber = lineNumber;
            this.m_memberName = memberName;

            Log.Verbose($"({this.m_scopeId}) Enter{this.m_scopeLabel}", this.m_filePath, this.m_lineNumber, this.m_memberName);

            if (enablePerformance)
            {
                this.m_stopWatch = Stopwatch.StartNew();
            }
        }

        /// <summary>
        /// Prints log output to mark reaching the end of the scope.
        /// </summary>
        /// <remarks>
        /// Called automatically at the end of a using clause block.
        /// </remarks>
        public void Dispose()
        {
            // Without enablePerformance there is no stopwatch, and the time is reported as 0.
            this.m_stopWatch?.Stop();

            Log.Verbose($"({this.m_scopeId}) Exit{this.m_scopeLabel}. Took: {this.m_stopWatch?.ElapsedMilliseconds ?? 0L} milliseconds.", this.m_filePath, this.m_lineNumber, this.m_memberName);
        }
    }
}
