/*
 * Maps exactly the bool type to a JSON schema of type boolean and adds no other constraints.
 */
namespace UiPath.StudioWeb.StudioCommon.SapIntegration.JsonSchemaNet;

using System;
using Json.Schema.Generation;
using Json.Schema.Generation.Generators;
using Json.Schema.Generation.Intents;

internal sealed class BooleanSchemaGenerator : ISchemaGenerator
{
    public void AddConstraints(SchemaGenerationContextBase context)
    {
        context.Intents.Add(new TypeIntent(Json.Schema.SchemaValueType.Boolean));
    }

    public bool Handles(Type type)
    {
        return type == typeof(bool);
    }
}
