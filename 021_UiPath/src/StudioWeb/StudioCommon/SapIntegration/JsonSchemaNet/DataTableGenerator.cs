/*
 * Describes DataTable and any subclass as a JSON array whose items use the cached schema context
 * for object, without describing the table's columns.
 */
namespace UiPath.StudioWeb.StudioCommon.SapIntegration.JsonSchemaNet;

using Json.Schema.Generation;
using Json.Schema.Generation.Generators;
using Json.Schema.Generation.Intents;
using System;
using System.Data;

internal sealed class DataTableGenerator : ISchemaGenerator
{
    public bool Handles(Type type) => typeof(DataTable).IsAssignableFrom(type);

    public void AddConstraints(SchemaGenerationContextBase context)
    {
        context.Intents.Add(new TypeIntent(Json.Schema.SchemaValueType.Array));
        context.Intents.Add(new ItemsIntent(SchemaGenerationContextCache.Get(typeof(object))));
    }
}
