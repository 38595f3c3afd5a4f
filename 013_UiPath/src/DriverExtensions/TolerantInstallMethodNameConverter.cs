/*
 * Json.NET converter for InstallMethodName that reads values leniently and writes them as name
 * strings.
 */
using Newtonsoft.Json;
using System;

namespace UiPath.DriverExtensions
{
    internal class TolerantInstallMethodNameConverter : JsonConverter<InstallMethodName>
    {
        public override InstallMethodName ReadJson(JsonReader reader, Type objectType, InstallMethodName existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // A JSON null, a name that matches no member (case-sensitive), or a number with no
            // defined member all become None instead of throwing.
            if (!Enum.TryParse<InstallMethodName>(reader.Value?.ToString(), out InstallMethodName value)
                || !(Enum.IsDefined(typeof(InstallMethodName), value)))
            {
                return InstallMethodName.None;
            }
            return value;
        }

        public override void WriteJson(JsonWriter writer, InstallMethodName value, JsonSerializer serializer)
        {
            writer.WriteValue(value.ToString());
        }
    }
}
