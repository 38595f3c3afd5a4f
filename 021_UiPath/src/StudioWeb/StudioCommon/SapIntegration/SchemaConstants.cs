namespace UiPath.StudioWeb.StudioCommon.SapIntegration;

using System.Diagnostics.CodeAnalysis;

/// <summary>
/// Defines commonly used constants for interacting with the SAP schema.
/// </summary>
public static class SchemaConstants
{
    /// <summary>
    /// Represents the identifier for the UiPath Automation Schema.
    /// </summary>
    public const string UiPathAutomationSchemaId = "entry-points.json";

    /// <summary>
    /// Represents the draft schema definition specific to UiPath Automation.
    /// </summary>
    public const string UiPathDraftSchema = "https://cloud.uipath.com/draft/2024-12/entry-point";

    /// <summary>
    /// Represents the key used for storing or identifying the main entry point.
    /// </summary>
    public const string SchemaKeyEntryMainEntryPoint = "mainEntryPoint";

    /// <summary>
    /// Represents the key used for storing or identifying the entry points.
    /// </summary>
    public const string SchemaKeyEntryPoints = "entryPoints";

    /// <summary>
    /// Represents the key used for storing or identifying the inputs..
    /// </summary>
    public const string SchemaKeyInput = "inputs";

    /// <summary>
    /// Represents the key used for storing or identifying the name.
    /// </summary>
    public const string SchemaKeyName = "name";

    /// <summary>
    /// Represents the key used for storing or identifying the outputs.
    /// </summary>
    public const string SchemaKeyOutput = "outputs";
}

/// <summary>
/// Defines error codes relevant to the schema factory operations.
/// </summary>
[SuppressMessage("Naming", "CA1720:Must start with capital letter", Justification = "Idential to prosopal.")]
public enum SchemaFactoryErrorCode
{
    /// <summary>
    /// Indicates that the specified argument type is not supported.
    /// </summary>
    ArgumentTypeNotSupported,

    /// <summary>
    /// Represents an error where duplicate arguments are detected.
    /// </summary>
    DuplicateArguments,

    /// <summary>
    /// Represents an unknown error type within the schema factory operations.
    /// </summary>
    Unknown,
}
