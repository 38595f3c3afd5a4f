namespace UiPath.StudioWeb.StudioCommon.SapIntegration.JsonSchemaNet;

using System.Text.Json.Nodes;
using Json.Schema;
using Json.Schema.Generation;

/// <summary>
/// "minimum" for floating-point types, whose range a decimal <see cref="Json.Schema.Generation.Intents.MinimumIntent"/> can't hold.
/// </summary>
public class DoubleMinimumIntent : ISchemaKeywordIntent
{
    public DoubleMinimumIntent(double value)
    {
        Value = value;
    }

    public double Value { get; set; }

    public void Apply(JsonSchemaBuilder builder)
    {
        builder.Unrecognized(MinimumKeyword.Name, JsonValue.Create(Value));
    }
}
