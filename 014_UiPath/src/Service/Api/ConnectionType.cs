/*
 * StringEnumConverter makes Newtonsoft.Json write connection types by name, such as "Offline",
 * rather than as numbers.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace UiPath.Service.Api;

[JsonConverter(typeof(StringEnumConverter))]
public enum ConnectionType
{
    MachineKey,
    ClientCredential,
    Interactive,
    Offline
}
