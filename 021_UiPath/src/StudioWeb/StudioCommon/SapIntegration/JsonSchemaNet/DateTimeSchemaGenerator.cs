/*
 * Describes each type listed in SchemaMaps.FormatsMap as a JSON string with that type's format
 * keyword. Handles and AddConstraints read different SchemaMaps members. A handled type whose
 * GetFormat returns null throws InvalidOperationException instead of yielding a string with no
 * format.
 */
namespace UiPath.StudioWeb.StudioCommon.SapIntegration.JsonSchemaNet;

using System;
using Json.Schema.Generation;
using Json.Schema.Generation.Generators;
using Json.Schema.Generation.Intents;

internal sealed class DateTimeSchemaGenerator : ISchemaGenerator
{
    public void AddConstraints(SchemaGenerationContextBase context)
    {
        context.Intents.Add(new TypeIntent(Json.Schema.SchemaValueType.String));
        var format = SchemaMaps.GetFormat(context.Type);
        if (format != null)
        {
            context.Intents.Add(new FormatIntent(format));
        }
        else
        {
            throw new InvalidOperationException();
        }
    }

    public bool Handles(Type type)
    {
        return SchemaMaps.FormatsMap.ContainsKey(type);
    }
}
