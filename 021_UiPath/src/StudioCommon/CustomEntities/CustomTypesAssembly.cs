using System.Reflection;

namespace UiPath.StudioCommon.CustomEntities;

/// <summary>
/// A generated custom-types assembly: its key, its bytes, where it is stored and, once loaded, the
/// assembly itself.
/// </summary>
public class CustomTypesAssembly
{
    public EntityAssemblyKey Key { get; init; }

    public string AssemblyName => Key?.AssemblyName;

    /// <summary>The provider that generated it ("CustomEntities", "TypedDataTable").</summary>
    public string ProviderName { get; init; }

    public string Namespace { get; init; }

    public byte[] Bytes { get; init; }

    public string AssemblyPath { get; init; }

    public Assembly Assembly { get; set; }

    /// <summary>Set when a newer generation replaced this one (ReplacementAssemblyName).</summary>
    public bool IsDiscarded { get; set; }

    public string ReplacementAssemblyName { get; set; }
}
