namespace UiPath.StudioCommon.CustomEntities;

/// <summary>
/// What a bundle folder holds: for each assembly name, the state of that assembly.
/// </summary>
public class BundleArchivedState
{
    public Dictionary<string, ArchivedAssemblyState> AssemblyStates { get; set; } = new();
}

public class ArchivedAssemblyState
{
    public string ProviderName { get; set; }

    public string Namespace { get; set; }
}
