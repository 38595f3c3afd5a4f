/*
 * Exposes a status text for progress reporting on a task.
 */
namespace UiPath.Studio.Shared.MVVM.Commands.Interfaces
{
    public interface ITaskProgressReport
    {
        string Status { get; }
    }
}
