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
    Off
}
