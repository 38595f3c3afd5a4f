/*
 * A schema intent that writes its string Value as the schema's default. Value can still be changed
 * before Apply runs.
 */
namespace UiPath.StudioWeb.StudioCommon.SapIntegration.JsonSchemaNet;

using System.Text.Json.Nodes;
using Json.Schema;
using Json.Schema.Generation;

public class DefaultExpressionIntent : ISchemaKeywordIntent
{
    public DefaultExpressionIntent(string value)
    {
        Value = value;
    }

    public string Value { get; set; }

    public void Apply(JsonSchemaBuilder builder)
    {
        builder.Default(Value);
    }
}
