/*
 * A schema refiner that acts when generation reaches exactly the configured collection type. It
 * then adds a required list naming the entry point's required arguments for one direction, taken
 * from SchemaTypeGenerator.GetArguments. When no argument is required, no intent is added, so the
 * schema carries no empty required array.
 */
namespace UiPath.StudioWeb.StudioCommon.SapIntegration.JsonSchemaNet;

using System;
using System.Activities;
using System.Linq;
using Json.Schema.Generation;

internal sealed class ArgumentsCollectionSchemaRefiner : ISchemaRefiner
{
    private readonly Type _collectionType;
    private readonly ArgumentDirection _direction;
    private readonly UiPathAutomationEntryPoint _entryPoint;

    public ArgumentsCollectionSchemaRefiner(Type collectionType, UiPathAutomationEntryPoint entryPoint, ArgumentDirection direction)
    {
        _collectionType = collectionType;
        _entryPoint = entryPoint;
        _direction = direction;
    }

    public void Run(SchemaGenerationContextBase context)
    {
        var requiredArguments = SchemaTypeGenerator.GetArguments(_entryPoint, _direction)
            .Where(a => a.Required)
            .Select(a => a.Name)
            .ToList();

        if (requiredArguments.Count > 0)
        {
            context.Intents.Add(new Json.Schema.Generation.Intents.RequiredIntent(requiredArguments));
        }
    }

    public bool ShouldRun(SchemaGenerationContextBase context)
    {
        // This is an exact type match, so derived types are not refined.
        return context.Type == _collectionType;
    }
}
