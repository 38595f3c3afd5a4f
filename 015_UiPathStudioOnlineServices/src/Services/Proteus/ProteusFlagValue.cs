/*
 * One feature flag with its key, kind and untyped value.
 */
using System.Text.Json;

namespace UiPath.Studio.OnlineServices.Services.Proteus;

public sealed record ProteusFlagValue
{
    public string Key { get; set; }
    public string Kind { get; set; }

    public object Value { get; set; }
}

public static class ProteusFlagValueExtensions
{
    /// <summary>
    /// True only for a boxed bool Value; a null flag gives false.
    /// </summary>
    public static bool IsBoolean(this ProteusFlagValue flag) => flag?.Value is true or false;
}
