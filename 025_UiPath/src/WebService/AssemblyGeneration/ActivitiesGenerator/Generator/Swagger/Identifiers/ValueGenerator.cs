/*
 * Changes NJsonSchema's C# default-value output so that number and integer defaults contain at
 * least one digit.
 */
using System.Linq;
using NJsonSchema;
using NJsonSchema.CodeGeneration;
using NJsonSchema.CodeGeneration.CSharp;

namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Swagger.Identifiers;

public sealed class ValueGenerator : CSharpValueGenerator
{
    public ValueGenerator(CSharpGeneratorSettings settings) : base(settings)
    {
    }

    public override string? GetNumericValue(JsonObjectType type, object? value, string? format)
    {
        var valueString = base.GetNumericValue(type, value, format);

        // A null result, or one with no digit characters, becomes the literal 0 for number and
        // integer types. An empty string also passes the All check. Other types keep the base
        // value.
        if (valueString is null || valueString.All(c => !char.IsDigit(c)))
        {
            if (type == JsonObjectType.Number || type == JsonObjectType.Integer)
            {
                return "0";
            }
        }

        return valueString;
    }
}
