using System.Activities.DesignViewModels;

namespace UiPath.StudioCommon.CustomEntities;

/// <summary>
/// How to generate one assembly again: the provider, the key of the assembly and the provider's
/// input (an entities bundle, or a typed DataTable definition). Stored in the project's schema.
/// </summary>
public class JitAssemblyCompilerCommand
{
    public string ProviderName { get; init; }

    public EntityAssemblyKey EntityAssemblyKey { get; init; }

    public BundleOptionsDto BundleOptions { get; init; }

    public TypedDataTableDto TypedDataTableDto { get; set; }
}

/// <summary>The stored form of <see cref="System.Activities.DesignViewModels.BundleOptions"/>: the bundle itself instead of its factory.</summary>
public class BundleOptionsDto
{
    public string Hash { get; init; }

    public string BundleName { get; init; }

    public EntitiesBundle EntitiesBundle { get; init; }

    public BundleOptions ConvertToBundleOptions() => new()
    {
        Hash = Hash,
        BundleName = BundleName,
        CreateBundle = () => Task.FromResult(EntitiesBundle),
    };
}

/// <summary>The project's list of compiler commands (JitCustomTypesSchema.json).</summary>
public class JitAssemblySchema
{
    /// <summary>The signature of the assemblies the commands generate (the web app repair finds its bundle by it).</summary>
    public string BundleHash { get; set; }

    public List<JitAssemblyCompilerCommand> JitAssemblyCompilerCommands { get; set; } = new();
}
