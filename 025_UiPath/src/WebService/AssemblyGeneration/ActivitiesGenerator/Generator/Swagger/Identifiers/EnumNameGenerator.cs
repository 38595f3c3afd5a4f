/*
 * Wraps NJsonSchema's DefaultEnumNameGenerator: the default generator picks each enum member name,
 * and that result is then passed through ToValidIdentifier before it is returned.
 */
using NJsonSchema;
using NJsonSchema.CodeGeneration;
using UiPath.Studio.Shared;

namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Swagger.Identifiers
{
    public sealed class EnumNameGenerator : IEnumNameGenerator
    {
        private readonly IEnumNameGenerator _enumNameGenerator = new DefaultEnumNameGenerator();

        public string? Generate(int index, string name, object value, JsonSchema? schema)
        {
            var enumName = _enumNameGenerator.Generate(index, name, value, schema);
            return enumName.ToValidIdentifier();
        }
    }
}
