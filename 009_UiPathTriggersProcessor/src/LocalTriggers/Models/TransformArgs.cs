/*
 * Carries one transform's inputs: the starting and other workflows identified by relative path and
 * write time, the stream for the generated output, project name, cancellation, and
 * RunLocalTriggersExists, which forces a combined workflow even when nothing else starts triggers.
 */
using System.Threading;

namespace UiPath.TriggersProcessor.LocalTriggers.Models
{
    public class InputWorkflowInfo
    {
        public string RelativePath { get; set; }
        public DateTime LastModified { get; set; }

        /// <summary>
        /// The hash mixes path and time, so a file with a new write time hashes differently.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(RelativePath, LastModified);
        }
    }
    public class TransformArgs
    {
        public InputWorkflowInfo StartingWorkflow { get; set; }
        public List<InputWorkflowInfo> OtherWorkflows { get; set; }
        public Stream GeneratedWorkflowOutputStream { get; set; }
        public ExpressionLanguage ExpressionLanguage { get; set; }
        public string ProjectName { get; set; }
        public CancellationToken CancellationToken { get; set; }

        public bool RunLocalTriggersExists { get; set; }
    }
}
