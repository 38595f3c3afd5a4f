/*
 * Takes the type name chosen by NJsonSchema's DefaultTypeNameGenerator, which already accounts for
 * hints and reserved names, and passes it through ToValidIdentifier.
 */
using NJsonSchema;
using NJsonSchema.CodeGeneration;
using System.Collections.Generic;
using UiPath.Studio.Shared;

namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Swagger.Identifiers
{
    public sealed class TypeNameGenerator : DefaultTypeNameGenerator
    {
        public override string? Generate(JsonSchema schema, string? typeNameHint, IEnumerable<string>? reservedTypeNames)
        {
            return base.Generate(schema, typeNameHint, reservedTypeNames).ToValidIdentifier();
        }
    }
}
