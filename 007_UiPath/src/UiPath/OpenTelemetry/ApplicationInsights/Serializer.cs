/*
 * Turns tag values into strings for custom properties: null stays null, strings and URIs pass
 * through, scalars use Json.NET's literal form with the quotes trimmed, so a Guid loses its JSON
 * quotes, and other objects become JSON with reference loops ignored.
 */
using System;
using System.Numerics;
using Newtonsoft.Json;

namespace UiPath.OpenTelemetry.ApplicationInsights;

internal class Serializer
{
    private static readonly JsonSerializerSettings Settings = new()
    {
        ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
        DateFormatHandling = DateFormatHandling.IsoDateFormat,
        DateTimeZoneHandling = DateTimeZoneHandling.RoundtripKind,
    };

    public string? Serialize(object? obj)
    {
        if (obj is null)
        {
            return null;
        }
        
        if (obj is string || obj is Uri)
        {
            return obj.ToString();
        }

        if (obj is TimeSpan || obj is DateTime || obj is DateTimeOffset || obj is Guid || obj is BigInteger || obj.GetType().IsPrimitive)
        {
            return JsonConvert.ToString(obj).Trim('"');
        }

        return JsonConvert.SerializeObject(obj, Settings).Trim('"');
    }
}
