namespace UiPath.Studio.Platform.PackageInfo.Models;

/// <summary>A package that comes with the platform: its id, version and the files it brings for one target framework.</summary>
public sealed class PlatformPackageInfo
{
    public string Id { get; set; }

    public string Version { get; set; }

    public List<string> Files { get; set; } = new();
}
