/*
 * Choices for handling running jobs, written to JSON by name; ThrowForRunningJobs, being zero, is
 * the default.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace UiPath.Service.Api;

[JsonConverter(typeof(StringEnumConverter))]
public enum RunningJobHandling
{
    ThrowForRunningJobs = 0,
    StopRunningJobs = 1,
    WaitRunningJobs = 2
}
