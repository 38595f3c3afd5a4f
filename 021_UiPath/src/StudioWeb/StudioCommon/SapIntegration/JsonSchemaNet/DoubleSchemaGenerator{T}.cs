/*
 * Base generator for floating-point types. It matches exactly T and emits a number schema whose
 * minimum and maximum come from the constructor. The bounds are doubles, so subclasses pass T's
 * range converted to double; for example, float.MaxValue becomes about 3.4e38.
 */
namespace UiPath.StudioWeb.StudioCommon.SapIntegration.JsonSchemaNet;

using System;
using Json.Schema;
using Json.Schema.Generation;
using Json.Schema.Generation.Generators;
using Json.Schema.Generation.Intents;

internal abstract class DoubleSchemaGenerator<T> : ISchemaGenerator
{
    protected DoubleSchemaGenerator(double min, double max)
    {
        Min = min;
        Max = max;
    }

    public double Max { get; }
    public double Min { get; }

    public void AddConstraints(SchemaGenerationContextBase context)
    {
        context.Intents.Add(new TypeIntent(SchemaValueType.Number));
        context.Intents.Add(new DoubleMinimumIntent(Min));
        context.Intents.Add(new DoubleMaximumIntent(Max));
    }

    public bool Handles(Type type)
    {
        return type == typeof(T);
    }
}
