namespace UiPath.StudioWeb.StudioCommon.SapIntegration.JsonSchemaNet;

using System.Text.Json.Nodes;
using Json.Schema;
using Json.Schema.Generation;

/// <summary>
/// "maximum" for floating-point types, whose range a decimal <see cref="Json.Schema.Generation.Intents.MaximumIntent"/> can't hold.
/// </summary>
public class DoubleMaximumIntent : ISchemaKeywordIntent
{
    public DoubleMaximumIntent(double value)
    {
        Value = value;
    }

    public double Value { get; set; }

    public void Apply(JsonSchemaBuilder builder)
    {
        builder.Unrecognized(MaximumKeyword.Name, JsonValue.Create(Value));
    }
}
