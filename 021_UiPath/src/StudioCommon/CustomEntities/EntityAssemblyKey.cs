namespace UiPath.StudioCommon.CustomEntities;

/// <summary>
/// Identifies a generated custom-types assembly: the bundle it was built from (Name), the bundle's
/// hash and the assembly's own name.
/// </summary>
public record EntityAssemblyKey
{
    public string Name { get; init; }

    public string Hash { get; init; }

    public string AssemblyName { get; init; }

    /// <summary>
    /// A new assembly name for a bundle: each generation gets its own, so a regenerated bundle never
    /// clashes with the assembly it replaces.
    /// </summary>
    public static string CreateAssemblyName(string bundleName)
        => string.Join(".", new[] { "SWEntities", bundleName?.Trim(), Guid.NewGuid().ToString("N") }.Where(p => !string.IsNullOrEmpty(p)));
}
