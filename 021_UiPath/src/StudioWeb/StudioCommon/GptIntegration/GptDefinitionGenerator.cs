/*
 * Produces C# source text for one entity type by generating its Roslyn class declaration and
 * normalizing the whitespace.
 */
using Microsoft.CodeAnalysis;
using System.Activities.DesignViewModels;
using UiPath.StudioCommon.CustomEntities;

namespace UiPath.StudioWeb.StudioCommon.GptIntegration
{
    public class GptDefinitionGenerator
    {
        public string GenerateEntityDefinition(EntityType entityType)
        {
            // The bundle contains only this one entity type.
            var entitiesBundle = new EntitiesBundle(new[] { entityType });
            var generator = new CustomEntityTypeGenerator(entityType, entitiesBundle);
            var entityClass = generator.GenerateTypeDeclaration();
            // Four-space indentation and CRLF line endings give the output a fixed text layout.
            var normalizedClass = entityClass.NormalizeWhitespace("    ", "\r\n");

            return normalizedClass.ToFullString();
        }
    }
}
