namespace UiPath.Service.Api;

/// <summary>
/// Describes the methods that are available for robot clients (Assistant and Studio) to respond to events from the Robot Service.
/// </summary>
public interface IAttendedEvents
{
    /// <summary>
    /// Called when robot status changes
    /// </summary>
    /// <param name="args">Event information including new robot status</param>
    /// <returns>Task object</returns>
    Task OnRobotStatusChanged(RobotStatusChangedEventArgs args);

    /// <summary>
    /// Called when job status changes
    /// </summary>
    /// <param name="args">Event information including new job status</param>
    /// <returns>Task object</returns>
    Task OnJobStatusChanged(JobStatusChangedEventArgs args);

    /// <summary>
    /// Called when job status changes
    /// </summary>
    /// <param name="args">Event information including if the job was succeeded/failed and how long it ran</param>
    /// <returns>Task object</returns>
    Task OnJobCompleted(JobCompletedEventArgs args);

    /// <summary>
    /// Called when a process is downloaded or installed, no data is provided
    /// </summary>
    /// <param name="args">Data associated with the event</param>
    /// <returns>Task object</returns>
    Task OnPackageDownload(PackageDownloadEventArgs args);
}
