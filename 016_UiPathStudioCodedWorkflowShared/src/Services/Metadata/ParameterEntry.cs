namespace UiPath.Studio.CodedWorkflow.Shared.Services.Metadata;

public sealed record ParameterEntry(
    string Name,            // C# identifier
    string SimpleTypeName,  // short type name ("string", "Screenshot")
    string FullTypeName,    // e.g. "global::IO.Api.Screenshot"
    string Direction,       // "InArgument" | "OutArgument" | "InOutArgument"
    bool IsRequired,
    bool IsPrincipal,
    int OrderIndex,
    bool HasDefault,
    string? DefaultValueText,   // raw C# expression text, e.g. "null", "0", "\"abc\""
    string? Description);
