using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace UiPath.Models;

[JsonConverter(typeof(StringEnumConverter))]
public enum LogLevel
{
    Verbose,
    Trace,
    Information,
    Warning,
    Error,
    Critical,
    Off,

    // Plain text output, passed on as written.
    Text,

    // The names the Studio side uses for the same levels.
    Debug = Verbose,
    Info = Information,
    Warn = Warning,
    Fatal = Critical
}
