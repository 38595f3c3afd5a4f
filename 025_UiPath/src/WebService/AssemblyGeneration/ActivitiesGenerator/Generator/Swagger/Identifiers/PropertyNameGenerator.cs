/*
 * Delegates C# property naming to NJsonSchema's CSharpPropertyNameGenerator and passes every name
 * it returns through ToValidIdentifier before it reaches the generated classes.
 */
using NJsonSchema;
using NJsonSchema.CodeGeneration;
using NJsonSchema.CodeGeneration.CSharp;
using UiPath.Studio.Shared;

namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Swagger.Identifiers
{
    public sealed class PropertyNameGenerator : IPropertyNameGenerator
    {
        private readonly IPropertyNameGenerator _propertyNameGenerator = new CSharpPropertyNameGenerator();

        public string Generate(JsonSchemaProperty property)
        {
            return _propertyNameGenerator.Generate(property).ToValidIdentifier();
        }
    }
}
