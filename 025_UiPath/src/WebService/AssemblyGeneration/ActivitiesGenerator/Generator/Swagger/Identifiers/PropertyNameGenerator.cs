using NJsonSchema;
using NJsonSchema.CodeGeneration.CSharp;
using UiPath.Studio.Shared;

namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Swagger.Identifiers
{
    public sealed class PropertyNameGenerator : CSharpPropertyNameGenerator
    {
        public override string Generate(JsonSchemaProperty property)
        {
            return base.Generate(property).ToValidIdentifier();
        }
    }
}
