/*
 * Contract that reports workflow events for a job id and answers message requests asynchronously.
 */
namespace UiPath.Models;

public interface IWorkflowEventsContract
{
    Task OnWorkflowEvent(Guid jobId, string eventName, string eventArgs);
    Task<string> GetMessage(GetMessage message, CancellationToken ct);
}
