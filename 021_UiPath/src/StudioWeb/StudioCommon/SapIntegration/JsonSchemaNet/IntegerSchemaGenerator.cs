/*
 * Base generator for integral types. It matches exactly T and emits an integer schema with
 * inclusive minimum and maximum. The bounds are held as decimal, which represents every 64-bit
 * value exactly, so ulong.MaxValue, 18446744073709551615, survives without rounding.
 */
namespace UiPath.StudioWeb.StudioCommon.SapIntegration.JsonSchemaNet;

using System;
using Json.Schema.Generation;
using Json.Schema.Generation.Generators;
using Json.Schema.Generation.Intents;

internal abstract class IntegerSchemaGenerator<T> : ISchemaGenerator
{
    protected IntegerSchemaGenerator(decimal min, decimal max)
    {
        Min = min;
        Max = max;
    }

    public decimal Max { get; }
    public decimal Min { get; }

    public void AddConstraints(SchemaGenerationContextBase context)
    {
        context.Intents.Add(new TypeIntent(Json.Schema.SchemaValueType.Integer));
        context.Intents.Add(new MinimumIntent(Min));
        context.Intents.Add(new MaximumIntent(Max));
    }

    public bool Handles(Type type)
    {
        return type == typeof(T);
    }
}
