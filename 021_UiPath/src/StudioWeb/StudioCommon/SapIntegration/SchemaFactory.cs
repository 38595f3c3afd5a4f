/*
 * Builds a draft 2020-12 JSON Schema for the inputs and outputs of an automation's entry points,
 * returned either as a schema object or as indented JSON text. It first rejects entry points with
 * unsupported argument types or duplicate argument names. It then generates a root type from the
 * automation and adds custom generators plus one In and one Out refiner per entry point. The
 * schema is generated from that type. Schemas supplied by a job attachment generator are merged
 * into $defs, and failures surface as SchemaFactoryException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Json.Schema;
using Json.Schema.Generation;
using Json.Schema.Generation.Generators;
using UiPath.StudioWeb.StudioCommon.EntryPoints;
using UiPath.StudioWeb.StudioCommon.SapIntegration.JsonSchemaNet;

namespace UiPath.StudioWeb.StudioCommon.SapIntegration
{
    public static class SchemaFactory
    {
        public static JsonSchema GetUiPathAutomationSchema(UiPathAutomation automation)
        {
            return ExecuteAndWrapException(() => GetUiPathAutomationSchemaInternal(automation));
        }

        public static string GetUiPathAutomationSchemaJson(UiPathAutomation automation)
        {
            return ExecuteAndWrapException(() => SerializeSchema(GetUiPathAutomationSchemaInternal(automation)));
        }

        internal static string SerializeSchema(JsonSchema schema)
        {
            var options = new System.Text.Json.JsonSerializerOptions(System.Text.Json.JsonSerializerDefaults.Web)
            {
                WriteIndented = true,
            };

            return System.Text.Json.JsonSerializer.Serialize(schema, options);
        }

        private static void AddRefiners(SchemaGeneratorConfiguration options, CreateSchemaResult result)
        {
            foreach (var entryPointType in result.EntryPointTypes)
            {
                options.Refiners.Add(
                    new ArgumentsCollectionSchemaRefiner(entryPointType.InputType, entryPointType.EntryPoint, System.Activities.ArgumentDirection.In)
                );

                options.Refiners.Add(
                    new ArgumentsCollectionSchemaRefiner(entryPointType.OutputType, entryPointType.EntryPoint, System.Activities.ArgumentDirection.Out)
                );
            }
        }

        private static SchemaGeneratorConfiguration CreateGenerationOptions(CreateSchemaResult result)
        {
            var options = new SchemaGeneratorConfiguration();
            JsonSchemaUtils.AddGenerators(options);
            AddRefiners(options, result);
            return options;
        }

        private static T ExecuteAndWrapException<T>(Func<T> action)
        {
            try
            {
                return action();
            }
            catch (SchemaFactoryException ex)
            {
                // Factory exceptions are rethrown as they are, so their error code is kept;
                // anything else becomes an Unknown-coded SchemaFactoryException wrapping the
                // original.
                throw;
            }
            catch (Exception ex)
            {
                throw new SchemaFactoryException(ex.Message, SchemaFactoryErrorCode.Unknown, ex);
            }
        }

        private static JsonSchema GetUiPathAutomationSchemaInternal(UiPathAutomation automation)
        {
            ThrowArgumentExceptions(automation);

            var builder = new JsonSchemaBuilder()
                .Schema(MetaSchemas.Draft202012Id)
                .Id("entry-points.json");

            var result = SchemaTypeGenerator.CreateSchemaType(automation);
            var generationOptions = CreateGenerationOptions(result);

            var resultBuilder = builder.FromType(result.RootType, generationOptions);

            var additionalSchemas = new Dictionary<string, JsonSchema>();
            // Only a generator of this type, if registered, adds extra schemas; with none, the
            // dictionary stays empty and the builder is returned as generated.
            var jobAttachmentSchemaGenerator = generationOptions.Generators.OfType<JobAttachmentSchemaGenerator>().FirstOrDefault();
            jobAttachmentSchemaGenerator?.AddRequiredSchemas(additionalSchemas);

            AddAdditionalSchemas(resultBuilder, additionalSchemas);

            return resultBuilder;
        }

        private static void AddAdditionalSchemas(JsonSchemaBuilder builder, Dictionary<string, JsonSchema> additionalSchemas)
        {
            if (additionalSchemas.Count <= 0)
            {
                return;
            }

            // Existing $defs entries are copied over the additional ones, so on a key clash the
            // generated definition wins, and Defs writes the merged set.
            var defsKeyword = builder.Get<DefsKeyword>();
            if (defsKeyword is not null)
            {
                foreach (var definition in defsKeyword.Definitions)
                {
                    additionalSchemas[definition.Key] = definition.Value;
                }
            }

            builder.Defs(additionalSchemas);
        }

        private static void ThrowArgumentExceptions(UiPathAutomation automation)
        {
            foreach (var entryPoint in automation.EntryPoints)
            {
                // Matches exact types, so object and Array themselves are rejected but a concrete
                // array such as int[] is not.
                var unsupportedArg = entryPoint.Arguments.FirstOrDefault(a => SchemaMaps.UnsupportedTypes.Contains(a.Type));
                if (unsupportedArg != null)
                {
                    throw new ArgumentTypeNotSupportedException(unsupportedArg.Type.Name, entryPoint.Name, unsupportedArg.Name);
                }

                // Names are compared case-sensitively, so "a" and "A" are separate arguments; only
                // the first offending entry point and argument are reported.
                var duplicateArg = entryPoint.Arguments.GroupBy(a => a.Name).FirstOrDefault(g => g.Count() > 1);
                if (duplicateArg != null)
                {
                    throw new EntryPointArgumentException(entryPoint.Name, duplicateArg.Key, SchemaFactoryErrorCode.DuplicateArguments);
                }
            }
        }
    }
}
