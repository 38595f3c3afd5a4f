/*
 * Contract through which a job reports its result and sends log lines. Its nested Result pairs an
 * output dictionary with an optional serialized error.
 */
using System.Diagnostics;
using Newtonsoft.Json;

namespace UiPath.Service.Api;

public interface IJobExecutor
{
    Task SetResult(Result arg);
    Task SendLog(string message, TraceEventType eventType = TraceEventType.Information);
    public class Result
    {
        public IDictionary<string, object> Output { get; init; }
        public SerializedError Error { get; init; }
        /// <summary>
        /// Newtonsoft.Json uses this hidden constructor during deserialization and then fills the
        /// init-only properties.
        /// </summary>
        [JsonConstructor]
        protected Result()
        {
        }
        public Result(IDictionary<string, object> output, Exception error = null)
        {
            Output = output;
            // Error stays null when no exception is given, which marks a result without a failure.
            if (error != null)
            {
                Error = new(error, false);
            }
        }
    }
}
