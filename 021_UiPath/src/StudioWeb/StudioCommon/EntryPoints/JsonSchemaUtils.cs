/*
 * Registers the custom schema generators for entry-point arguments on a generator configuration.
 * They are fixed-range generators for the numeric primitives, plus boolean, date/time, DataTable,
 * job attachment and Newtonsoft JSON generators. The static constructor runs
 * ReplaceBrokenStandardSchemaGenerator once, before AddGenerators first executes.
 */
namespace UiPath.StudioWeb.StudioCommon.EntryPoints;

using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using Json.Schema.Generation;
using Json.Schema.Generation.Generators;
using Json.Schema.Generation.Intents;
using UiPath.StudioWeb.StudioCommon.SapIntegration.JsonSchemaNet;
using DecimalSchemaGenerator = UiPath.StudioWeb.StudioCommon.SapIntegration.JsonSchemaNet.DecimalSchemaGenerator;

internal static class JsonSchemaUtils
{

    static JsonSchemaUtils()
    {
        SafeObjectSchemaGeneratorExtensions.ReplaceBrokenStandardSchemaGenerator();
    }

    /// <summary>
    /// useSchemaV7 is only passed on to the job attachment generator. EntryPointsSchemaGenerator
    /// relies on the default of true.
    /// </summary>
    public static void AddGenerators(SchemaGeneratorConfiguration options, bool useSchemaV7 = true)
    {
        options.Generators.Add(new BooleanSchemaGenerator());
        options.Generators.Add(new BooleanSchemaGenerator());
        options.Generators.Add(new ByteSchemaGenerator());
        options.Generators.Add(new Int16SchemaGenerator());
        options.Generators.Add(new UInt16SchemaGenerator());
        options.Generators.Add(new Int32SchemaGenerator());
        options.Generators.Add(new UInt32SchemaGenerator());
        options.Generators.Add(new Int64SchemaGenerator());
        options.Generators.Add(new UInt64SchemaGenerator());
        options.Generators.Add(new FloatSchemaGenerator());
        options.Generators.Add(new DoubleSchemaGenerator());
        options.Generators.Add(new DecimalSchemaGenerator());
        options.Generators.Add(new DateTimeSchemaGenerator());
        // Top-level DataTable arguments never reach this generator from
        // EntryPointsSchemaGenerator, which builds their array-of-object schema directly.
        options.Generators.Add(new DataTableGenerator());

        options.Generators.Add(new JobAttachmentSchemaGenerator(useSchemaV7));
        options.Generators.Add(new NewtonsoftJsonSchemaGenerator());
    }
}
