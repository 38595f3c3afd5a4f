/*
 * Exposes a read-only status string for a task's progress.
 */
namespace UiPath.Studio.Contracts.State
{
    public interface ITaskProgressReport
    {
        string Status { get; }
    }
}
