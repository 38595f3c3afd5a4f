/*
 * Supplies a readable stream for a workflow named by its relative path.
 */
namespace UiPath.TriggersProcessor.LocalTriggers.Interfaces
{
    public interface IWorkflowStreamProvider
    {
        Task<Stream> GetWorkflowStream(string relativeWorkflowPath, CancellationToken ct);
    }
}
