/*
 * Lists sources of log events and declares a logger that takes one entry per call.
 */
using Newtonsoft.Json;

namespace UiPath.Studio.Contracts.Logs
{
  public enum LogEventSource
  {
    General, Debug, Compile, Tests, UiPathPackager, Studio
  }

  public interface ILogger
  {
    void Log(ILogEntry entry);
  }
}
