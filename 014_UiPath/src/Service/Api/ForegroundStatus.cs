/*
 * StringEnumConverter makes Newtonsoft.Json serialize foreground states by name rather than by
 * number.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace UiPath.Service.Api;

[JsonConverter(typeof(StringEnumConverter))]
public enum ForegroundStatus
{
    Waiting,
    Foreground,
    Background
}
