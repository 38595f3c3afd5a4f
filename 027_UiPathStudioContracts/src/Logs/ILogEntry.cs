using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace UiPath.Studio.Contracts.Logs
{
  public enum Level
  {
    Debug,
    Info,
    Warning,
    Error
  }

  /// <summary>
  /// Represents an entry to the Output panel, in the Studio UI
  /// </summary>
  public interface ILogEntry
  {
    /// <summary>
    /// The human readable message to display
    /// </summary>
    string Message { get; }

    /// <summary>
    /// The timestamp of the log entry (creation time)
    /// </summary>
    DateTime TimeStamp { get; }

    Exception Exception { get; }

    /// <summary>
    /// The log entry level
    /// </summary>
    Level Level { get; }

    /// <summary>
    /// Any other data which might be useful to the log entry. This data is not displayed in the UI (at this point) but is sent to CIP
    /// </summary>
    IReadOnlyDictionary<string, object> Data { get; }
  }

  public interface ILogEntryViewModel
  {
    /// <summary>
    /// The log entry level
    /// </summary>
    Level Level { get; }

    bool TryGetDetail<T>(string key, out T value);
  }
}
