/*
 * Reads enum values as StringEnumConverter does, but when the base reader rejects a value it logs
 * a warning and returns a default instead of throwing.
 */
using System;
using System.Diagnostics;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace UiPath.ErrorInfo;

internal class SafeNullableStringEnumConverter : StringEnumConverter
{
    public override object ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer)
    {
        try
        {
            return base.ReadJson(reader, objectType, existingValue, serializer);
        }
        catch (JsonSerializationException)
        {
            var value = reader.Value?.ToString();
            Trace.TraceWarning($@"[SafeNullableStringEnumConverter] Unsupported value '{value}' for enum {objectType.Name}. Using default({objectType.Name}).");
            // For a nullable enum such as the Category property of Error, IsValueType is true but
            // the empty Nullable boxes to null, so the property stays unset.
            return objectType.IsValueType ? Activator.CreateInstance(objectType)! : null!;
        }
    }
}
