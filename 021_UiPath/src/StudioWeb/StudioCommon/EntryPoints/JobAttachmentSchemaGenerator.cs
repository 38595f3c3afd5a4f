/*
 * Plugs into JsonSchema.Net generation so that any type assignable to IResource becomes a
 * reference to one shared job-attachment definition instead of being expanded. AddConstraints sets
 * IsUsed. AddRequiredSchemas, called afterwards, adds the definition under "job-attachment" only
 * when some type used it, so it must run after generation. The constructor flag chooses between
 * the "definitions" and "$defs" reference paths so the reference matches where the caller stores
 * the definition.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.Json.Nodes;
using Json.Schema;
using Json.Schema.Generation;
using Json.Schema.Generation.Generators;
using Json.Schema.Generation.Intents;
using UiPath.Platform.ResourceHandling;

namespace UiPath.StudioWeb.StudioCommon.EntryPoints;

/// <summary>
/// Custom generator handling Orchestrator resource parsing
/// </summary>
internal sealed class JobAttachmentSchemaGenerator : ISchemaGenerator
{
    internal const string JobAttachmentSchemaInternalId = "job-attachment";
    internal const string JobAttachmentSchemaInternalRef = $"#/$defs/{JobAttachmentSchemaInternalId}";
    internal const string JobAttachmentSchemaInternalRefV7 = $"#/definitions/{JobAttachmentSchemaInternalId}";

    private const string FullNameDescription = "File name";
    private const string IdDescription = "Orchestrator attachment key";
    private const string MetadataDescription = "Dictionary<string, string> of metadata";
    private const string MimeTypeDescription = "The MIME type of the content, such as \"application/json\" or \"image/png";

    private readonly bool _useSchemaV7;
    /// <summary>
    /// Resolved lazily, and it stays null if IResource cannot be loaded; Handles then returns false
    /// for every type.
    /// </summary>
    private Lazy<Type> _resourceInterfaceType;

    public JobAttachmentSchemaGenerator(bool useSchemaV7 = true)
    {
        _resourceInterfaceType = new Lazy<Type>(TryGetIResourceType);
        _useSchemaV7 = useSchemaV7;
    }

    public bool IsUsed { get; set; }

    public void AddConstraints(SchemaGenerationContextBase context)
    {
        IsUsed = true;

        context.Intents.Add(new RefIntent(new Uri(_useSchemaV7 ? JobAttachmentSchemaInternalRefV7 : JobAttachmentSchemaInternalRef, UriKind.Relative)));
    }

    public bool Handles(Type type) => _resourceInterfaceType.Value?.IsAssignableFrom(type) ?? false;

    internal static JsonSchema BuildJobAttachmentSchema()
    {
        var builder = new JsonSchemaBuilder()
            .Type(SchemaValueType.Object)
            .Properties(
                ("ID", new JsonSchemaBuilder().Type(SchemaValueType.String).Description(IdDescription)),
                ("FullName", new JsonSchemaBuilder().Type(SchemaValueType.String).Description(FullNameDescription)),
                ("MimeType", new JsonSchemaBuilder().Type(SchemaValueType.String).Description(MimeTypeDescription)),
                ("Metadata", new JsonSchemaBuilder().Type(SchemaValueType.Object).Description(MetadataDescription).AdditionalProperties(
                    new JsonSchemaBuilder().Type(SchemaValueType.String))))
            .Required("ID");

        // A non-standard keyword carrying the resource kind's enum name, so consumers can
        // recognise the object as a job attachment.
        builder.Unrecognized("x-uipath-resource-kind", JsonValue.Create(UiPathResourceKind.JobAttachment.ToString()));
        return builder.Build();
    }

    /// <summary>
    /// Kept out of line so that resolving IResource happens when this method is compiled and
    /// called, inside the try of TryGetIResourceType.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static Type GetIResourceType() => typeof(IResource);

    private Type TryGetIResourceType()
    {
        try { return GetIResourceType(); } catch { return null; }
    }

    internal void AddRequiredSchemas(Dictionary<string, JsonSchema> extendedDefs)
    {
        // Nothing is added unless some type was mapped to the reference during generation.
        if (!IsUsed)
            return;

        // Overwrites any existing entry with the same id.
        extendedDefs[JobAttachmentSchemaInternalId] = BuildJobAttachmentSchema();
    }
}
