namespace UiPath.Models;

/// <summary>
/// Defines settings for an attended process.
/// </summary>
public readonly struct AttendedProcessSettings
{
    /// <summary>
    /// Initializes a new instance of the <see cref="AttendedProcessSettings"/> class.
    /// </summary>
    /// <param name="autoStartProcess">Setting for start process automatically.</param>
    /// <param name="alwaysRunning">Setting for always running process.</param>
    public AttendedProcessSettings(bool autoStartProcess, bool alwaysRunning)
    {
        AutoStartProcess = autoStartProcess;
        AlwaysRunning = alwaysRunning;
    }

    /// <summary>
    /// Gets a value indicating whether, the process is automatically started, when attended robot is connected to net.
    /// </summary>
    public bool AutoStartProcess { get; }

    /// <summary>
    /// Gets a value indicating whether when the process stops (ex: auto update), it will be restarted right away.
    /// </summary>
    public bool AlwaysRunning { get; }
}
