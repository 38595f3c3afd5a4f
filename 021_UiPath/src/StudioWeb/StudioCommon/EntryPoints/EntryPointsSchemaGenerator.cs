/*
 * Builds the entry-point JSON document for an automation: a $schema marker plus an array with one
 * object per entry point. Each object holds the entry point's file path, id, type and JSON schemas
 * for its input and output arguments. GenerateSchema creates one generator configuration,
 * registers the custom generators, and shares that configuration across every entry point and
 * direction. GetArguments builds one object schema per direction, and GetArgumentSchema adds each
 * argument's description, its raw default expression and any parsed default. The job attachment
 * generator's IsUsed flag is reset before each argument set, and its definitions are collected
 * after it, under "definitions".
 */
namespace UiPath.StudioWeb.StudioCommon.EntryPoints;

using Json.Schema.Generation.Generators;
using System;
using System.Activities;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Xml;
using UiPath.StudioCommon.Expressions;
using Json.Schema;
using Json.Schema.Generation;
using UiPath.StudioWeb.StudioCommon.SapIntegration;

public static class EntryPointsSchemaGenerator
{
    public const string schemaId = "$schema";
    public const string entryPointsNode = "entryPoints";
    public const string filePath = "filePath";
    public const string uniqueId = "uniqueId";
    public const string type = "type";
    public const string definitions = "definitions";
    /// <summary>
    /// This extension keyword keeps the raw default expression text next to any parsed JSON
    /// default.
    /// </summary>
    public const string defaultValueExpressionExtension = "x-default-expression";

    public static JsonNode GenerateSchema(UiPathAutomation automation)
    {
        var schemaConfig = new SchemaGeneratorConfiguration();
        JsonSchemaUtils.AddGenerators(schemaConfig);

        var entryPoints = GetEntryPoints(automation, schemaConfig);

        return new JsonObject
        {
            [schemaId] = "https://cloud.uipath.com/draft/2024-12/entry-point",
            [entryPointsNode] = entryPoints,
        };
    }

    /// <summary>
    /// Copies each definition schema into a "definitions" object on the given schema, serializing
    /// it and reparsing it as a JsonNode. With no definitions, the schema gets no such key.
    /// </summary>
    private static void AddAdditionalSchemas(IDictionary<string, JsonSchema> extendedDefs, JsonObject schema)
    {
        if (extendedDefs.Count > 0)
        {
            var defs = new JsonObject();

            foreach (var kvp in extendedDefs)
            {
                var dependencyDocument = JsonSerializer.Serialize(kvp.Value);
                var dependencyObject = JsonNode.Parse(dependencyDocument);
                defs[kvp.Key] = dependencyObject;
            }

            schema[definitions] = defs;
        }
    }

    private static JsonNode GetEntryPoints(UiPathAutomation automation, SchemaGeneratorConfiguration schemaConfig)
    {
        var entryPoints = new JsonArray();

        foreach (var automationEntryPoint in automation.EntryPoints)
        {
            var entryPoint = new JsonObject
            {
                [filePath] = automationEntryPoint.Name,
                [uniqueId] = automationEntryPoint.Id,
                [type] = automationEntryPoint.Type,
            };

            // InOut arguments pass both filters, so they appear in both the input and the output
            // schema.
            var inputArguments = automationEntryPoint.Arguments
                .Where(a => a.Direction is ArgumentDirection.In or ArgumentDirection.InOut);
            // The "input" or "output" key is omitted when no argument matches. Only inputs get a
            // required list.
            if (inputArguments != null && inputArguments.Any())
            {
                entryPoint["input"] = GetArguments(
                    inputArguments,
                    true,
                    schemaConfig,
                    automation.ExpressionLanguage);
            }

            var outputArguments = automationEntryPoint.Arguments
                .Where(a => a.Direction is ArgumentDirection.Out or ArgumentDirection.InOut);
            if (outputArguments != null && outputArguments.Any())
            {
                entryPoint["output"] = GetArguments(
                    outputArguments,
                    false,
                    schemaConfig,
                    automation.ExpressionLanguage);
            }

            entryPoints.Add(entryPoint);
        }

        return entryPoints;
    }

    private static JsonNode GetArguments(
        IEnumerable<UiPathAutomationArgument> arguments,
        bool addRequired,
        SchemaGeneratorConfiguration schemaConfig,
        ExpressionLanguage expressionLanguage)
    {
        // One generator instance lives in the shared configuration for all entry points. Its
        // IsUsed flag is cleared before this set's schemas are built, and AddRequiredSchemas runs
        // afterwards to collect the definitions for this set.
        var jobAttachmentGenerator = schemaConfig.Generators.OfType<JobAttachmentSchemaGenerator>().FirstOrDefault();
        if (jobAttachmentGenerator is not null)
        {
            jobAttachmentGenerator.IsUsed = false;
        }

        // ToDictionary throws on duplicate argument names, because names become the property keys.
        var builder = new JsonSchemaBuilder()
            .Type(SchemaValueType.Object)
            .Properties(arguments.ToDictionary(
                a => a.Name,
                a => GetArgumentSchema(a, schemaConfig, expressionLanguage)));

        if (addRequired)
        {
            builder.Required(
                arguments
                    .Where(a => a.Required)
                    .Select(a => a.Name)
                    .ToList());
        }

        var schema = builder.Build();
        // The built schema is serialized and reparsed to get a mutable JsonObject that
        // "definitions" can be added to.
        var schemaDocument = JsonSerializer.Serialize(schema);
        var schemaObject = JsonNode.Parse(schemaDocument)!.AsObject();

        var defs = new Dictionary<string, JsonSchema>();
        jobAttachmentGenerator?.AddRequiredSchemas(defs);
        AddAdditionalSchemas(defs, schemaObject);

        return schemaObject;
    }

    private static JsonSchema GetArgumentSchema(
        UiPathAutomationArgument argument,
        SchemaGeneratorConfiguration schemaConfig,
        ExpressionLanguage expressionLanguage)
    {
        JsonSchemaBuilder builder;

        // DataTable and its subclasses skip the configured generators and become an array of
        // objects directly.
        if (argument.Type is { } argumentType && typeof(System.Data.DataTable).IsAssignableFrom(argumentType))
        {
            builder = CreateArrayOfObjectSchema();
        }
        else
        {
            builder = new JsonSchemaBuilder().FromType(argument.Type, schemaConfig);
        }

        if (!string.IsNullOrWhiteSpace(argument.Description))
        {
            builder = builder.Description(argument.Description);
        }

        if (!string.IsNullOrWhiteSpace(argument.DefaultValueExpression))
        {
            // The raw expression is emitted whenever it is non-blank, even when it can't be parsed
            // into a default.
            builder = builder.Unrecognized(defaultValueExpressionExtension, argument.DefaultValueExpression);

            var parsedDefault = DefaultValueParser.TryParse(
                argument.Type,
                argument.DefaultValueExpression,
                expressionLanguage);

            if (parsedDefault is not null)
            {
                // TimeSpan has no JSON primitive form, so it is written as an ISO 8601 duration;
                // for example, 1 hour 30 minutes becomes PT1H30M.
                if (parsedDefault is TimeSpan timeSpan)
                {
                    parsedDefault = XmlConvert.ToString(timeSpan);
                }

                // The string enum converter writes enum defaults by name, for example Red rather
                // than its number.
                var serializerOptions = new JsonSerializerOptions
                {
                    Converters =
                    {
                        new JsonStringEnumConverter()
                    }
                };

                var jsonValue = JsonSerializer.SerializeToNode(parsedDefault, serializerOptions);
                if (jsonValue is not null)
                {
                    builder = builder.Default(jsonValue);
                }
            }
        }

        return builder;
    }

    private static JsonSchemaBuilder CreateArrayOfObjectSchema()
    {
        return new JsonSchemaBuilder()
            .Type(SchemaValueType.Array)
            .Items(new JsonSchemaBuilder().Type(SchemaValueType.Object));
    }
}
