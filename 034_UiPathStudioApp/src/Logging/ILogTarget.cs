using System;
using UiPath.Studio.Contracts.Logs;

namespace UiPath.Studio.App.Logging;

/// <summary>
///     The application log target.
/// </summary>
public interface ILogTarget
{
    /// <summary>
    ///     Logs the entry.
    /// </summary>
    /// <param name="entry">An <see cref="ILogEntry" /> containing the log information.</param>
    void Log(ILogEntry entry);

    /// <summary>
    ///     Occurs when a log messsage is emitted.
    /// </summary>
    event EventHandler<LogEntryArgs> LogMessage;
}
